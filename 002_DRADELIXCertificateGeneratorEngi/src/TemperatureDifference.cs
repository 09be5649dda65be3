 /*
  * Represents a temperature interval. Its Fahrenheit conversion scales by 9/5 without adding 32,
  * because the offset cancels out in a difference, so 2 °C becomes 3.6 °F. Because it overrides
  * ValueInUnits, Value, ToString and the formatting methods all follow this rule.
  */
 using System;

 namespace DRADELIX.Certificate.Generator.Engine
{
    public class TemperatureDifference: Temperature
    {
        public TemperatureDifference(TemperatureUnits units): base(units)
        {
        }

        public TemperatureDifference(double value, TemperatureUnits units): base( value, units )
        {
        }

        protected override double ValueInUnits(double value)
        {
            switch (m_Units)
            {
                case TemperatureUnits.DegreesC:
                    return value;
                case TemperatureUnits.DegreesF:
                    return 9.0*value/5.0;
                default:
                    throw new Exception( "Invalid units" );
            }
        }
    }
}
