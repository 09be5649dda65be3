/*
 * Holds ambient humidity, pressure and temperature values, filled from "Ambient."-prefixed keys
 * when a certificate file is loaded.
 */
namespace DRADELIX.Certificate.Generator.Engine
{
    internal class Ambient
    {
        public double Humidity { get; set; }
        public double Pressure { get; set; }
        public double Temperature { get; set; }
    }
}
