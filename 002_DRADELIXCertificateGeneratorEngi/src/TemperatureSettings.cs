/*
 * Holds the tolerance, units text and quantity, filled from "Temperature."-prefixed keys during
 * loading.
 */
namespace DRADELIX.Certificate.Generator.Engine
{
    internal class TemperatureSettings
    {
        public double Tolerance { get; set; }

        public string Units { get; set; }

        public string Quantity { get; set;}
    }
}
