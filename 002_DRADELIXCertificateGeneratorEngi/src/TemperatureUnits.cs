/*
 * Chooses the scale, Celsius or Fahrenheit, in which temperatures are shown.
 */
namespace DRADELIX.Certificate.Generator.Engine
{
    public enum TemperatureUnits
    {
        DegreesC,
        DegreesF
    }
}
