/*
 * Represents a temperature stored in degrees Celsius and converts it to the chosen display unit
 * whenever it is read or formatted. ValueInUnits is the single conversion point. It is virtual, so
 * subclasses such as TemperatureDifference can change the formula while Value, ToString and
 * GetTemperatureFormatted reuse it. Units other than DegreesC and DegreesF are accepted by the
 * constructor but throw on the first read.
 */
using DRADELIX.Certificate.Generator.Engine.XPS;

using System;

 namespace DRADELIX.Certificate.Generator.Engine
{

    public class Temperature 
    {
        private readonly double m_Value;
        protected readonly TemperatureUnits m_Units;

        public Temperature(TemperatureUnits units)
            : this(0.0, units)
        {
        }

        public Temperature(double value, TemperatureUnits units)
        {
            m_Value = value;
            m_Units = units;
        }

        public bool IsDegreesC
        {
            get { return (m_Units == TemperatureUnits.DegreesC); }
        }

        public double Value
        {
            get { return ValueInUnits(m_Value); }
        }

        protected virtual double ValueInUnits(double value)
        {
            switch (m_Units)
            {
                case TemperatureUnits.DegreesC:
                    return value;
                case TemperatureUnits.DegreesF:
                    // Converts Celsius to Fahrenheit with the offset: 100 gives 9*100/5+32 = 212.
                    return 9.0 * value / 5.0 + 32.0;
                default:
                    throw new Exception("Invalid units");
            }
        }

        public string Units
        {
            get
            {
                switch (m_Units)
                {
                    case TemperatureUnits.DegreesC:
                        return "°C";
                    case TemperatureUnits.DegreesF:
                        return "°F";
                    default:
                        throw new Exception("Invalid units");
                }
            }
        }

        /// <summary>
        /// Formats with one decimal in the current culture; for example, 21.34 in DegreesC gives
        /// "21.3°C".
        /// </summary>
        public override string ToString()
        {
            return $"{Value:N1}{Units}";
        }

        public string ValueAsString
        {
            get
            {
                return $"{Value:N1}";
            }
        }

        /// <summary>
        /// Readings at or below -300 are treated as codes and shown as text instead of a number.
        /// The checks run from the lowest threshold upward, so each code covers a band. For
        /// example, -1002.5 is not at or below -1003 but is at or below -1002, giving "*HI"; in the
        /// second band, -300.25 also gives "*HI". Anything above -1000 through -300.5, such as
        /// -500, gives "*ERR".
        /// </summary>
        public string GetTemperatureFormatted(double value)
        {
            if (value <= -1005.0)
                return "*ERR";
            if (value <= -1004.0)
                return "*NR";
            if (value <= -1003.0)
                return "*CJ";
            if (value <= -1002.0)
                return "*HI";
            if (value <= -1001.0)
                return "*LO";
            if (value <= -1000.0)
                return "*OC";
            if (value <= -300.5)
                return "*ERR";
            if (value <= -300.4)
                return "*CJ";
            if (value <= -300.3)
                return "*NR";
            if (value <= -300.2)
                return "*HI";
            if (value <= -300.1)
                return "*LO";
            if (value <= -300)
                return "*OC";
            // A normal reading is converted and shown with one decimal and the unit symbol.
            return $"{ValueInUnits(value):N1}{Units}";
        }

        /// <summary>
        /// Applies the same conversion with no unit and no code checks, so a code value is printed
        /// as a plain number.
        /// </summary>
        public string GetTemperatureString(double value)
        {
            return $"{ValueInUnits(value):N1}";
        }

    }
}
