/*
 * Adapts a CalibrationCertificate to the IStandardCalibrationDataRun interface that the writers
 * read. The constructor copies each sample temperature into a SetOfCurveXReadings keyed by its set
 * value, and copies the header, user and ambient fields into settable properties; other properties
 * read the certificate on each access. A null certificate leaves everything at defaults and makes
 * IsValidCertificate false, while the pass-through getters still need a certificate to read from.
 */
using System;
using System.Collections.Generic;

namespace DRADELIX.Certificate.Generator.Engine.Writers.CurveX
{
    /// <summary>
    /// One nominated set value with the readings taken at it; Readings is created empty and filled
    /// by the caller.
    /// </summary>
    public class SetOfCurveXReadings : ISetOfCalibrationReadings
    {
        public List<double> Readings { get; private set; }
        public double NominatedValue { get; set; }

        /// <summary>
        /// The parameterless form gives a nominated value of 0 and an empty list.
        /// </summary>
        private SetOfCurveXReadings():this(0)
        {
        }

        internal SetOfCurveXReadings(double nominatedValue)
        {
            NominatedValue = nominatedValue;
            Readings = new List<double>();
        }
    }

    [Serializable]
    public class CurveXDataRun : IStandardCalibrationDataRun
    {
        private readonly CalibrationCertificate _calibrationCertificate;
        /// <summary>
        /// Filled once per sample temperature in certificate order; GetSetForNominatedValue may
        /// append more sets later.
        /// </summary>
        private List<ISetOfCalibrationReadings> _calibrationReadings = new List<ISetOfCalibrationReadings>();

        public CurveXDataRun(CalibrationCertificate calibrationCertificate)
        {
            _calibrationCertificate = calibrationCertificate;

            if (calibrationCertificate != null)
            {
                foreach (var sampleTemperature in _calibrationCertificate.SampleTemperatures)
                {
                    var set = new SetOfCurveXReadings(sampleTemperature.SetValue);
                    // Every probe value for that temperature goes into one set, in probe order.
                    set.Readings.AddRange(sampleTemperature.ProbeValues);
                    _calibrationReadings.Add(set);
                }

                // DateTimeCreated and DateTimeCalibrated both take the certificate date, and
                // CalibrationUser and Username both take the user's name.
                DateTimeCreated = _calibrationCertificate.Date;
                SerialNumber = _calibrationCertificate.Logger.SerialNumber;
                CalibrationCompany = _calibrationCertificate.CalibrationUser.Company;
                CalibrationUser = _calibrationCertificate.CalibrationUser.Name;
                DateTimeCalibrated = _calibrationCertificate.Date;
                CalibrationTolerance = _calibrationCertificate.TemperatureSettings.Tolerance;
                // Only the exact string '°C' maps to Celsius; any other value, including null,
                // yields Fahrenheit.
                TemperatureUnits = _calibrationCertificate.TemperatureSettings.Units == "°C" ? TemperatureUnits.DegreesC : TemperatureUnits.DegreesF;
                // For example, description 'X' and serial '123' give 'X 123', which the writer
                // uses to build the output file name.
                FullDRADELIXLoggerName = _calibrationCertificate.Logger.Description + " " + SerialNumber;
                Username = _calibrationCertificate.CalibrationUser.Name;
                Domain = _calibrationCertificate.CalibrationUser.Domain;
                Temperature = _calibrationCertificate.Ambient.Temperature;
                Humidity = _calibrationCertificate.Ambient.Humidity;
                Pressure = _calibrationCertificate.Ambient.Pressure;
            }
        }

        public bool IsValidCertificate
        {
            get { return _calibrationCertificate != null; }
        }

        public int NumberOfProbes
        {
            // Reads through the certificate each time, as do the other getters below that have no
            // setter, so these need a non-null certificate.
            get { return _calibrationCertificate.NumberProbes; }
        }

        public int? FirstProbeId
        {
            // Probe numbering starts at 1 whatever the certificate holds.
            get { return 1; }
        }

        public string LoggerName
        {
            get { return _calibrationCertificate.Logger.Description; }
        }

        public List<ISetOfCalibrationReadings> ReadingValues
        {
            get
            {
                // Same list instance as SetOfCalibrationReadings, so a set added through either
                // one is seen by both.
                return SetOfCalibrationReadings;
            }
        }


        public List<ISetOfCalibrationReadings> SetOfCalibrationReadings
        {
            get { return _calibrationReadings; }
        }

        public string CalibrationProductVersion
        {
            get { return _calibrationCertificate.CalibrationProduct.Version; }
        }

        public string CalibrationProductName
        {
            get { return _calibrationCertificate.CalibrationProduct.Name; }
        }

        public string SerialNumber { get; set; }

        public string CalibrationCompany { get; set; }

        public string CalibrationUser { get; set; }

        public DateTime DateTimeCalibrated { get; set; }

        public double? CalibrationTolerance { get; set; }

        public TemperatureUnits TemperatureUnits { get; set; }

        public string FullDRADELIXLoggerName { get; set; }

        public string Username { get; set; }

        public string Domain { get; set; }

        public DateTime DateTimeCreated { get; set; }

        public string FileName { get; set; }

        public double Temperature { get; set; }

        public double Humidity { get; set; }

        public double Pressure { get; set; }

        public string QualitySystem
        {
            get { return _calibrationCertificate.QualitySystem.Name; }
        }

        public string QualityCertificateNumber
        {
            get { return _calibrationCertificate.QualitySystem.Number; }
        }

        public string QualityCalibrationParagraph
        {
            get
            {
                // {0} is the company copied in the constructor, while {1} and {2} are the quality
                // system name and number, read on each call; the doubled CR LF leaves a blank line
                // between the two paragraphs.
                return string.Format("{0}, hereby declares that the instrument mentioned in this declaration has been produced complying with our internal standards and if applicable with the relevant international standards.\r\n\r\nThe instrument has been tested according the appropriate quality instruction, which is part of {1} quality system, that is regularly audited as the independent national accredited body, which is traceable through certificate number {2}", CalibrationCompany, this.QualitySystem, this.QualityCertificateNumber);
            }
        }

        public string ISOCompliesRules
        {
            get
            {
                return _calibrationCertificate.QualitySystem.CompliesWith;
            }
        }

        public string CalibrationEquipmentName
        {
            get
            {
                return _calibrationCertificate.CalibrationInstrument.Name;
            }
        }

        public string CalibrationEquipmentSerialNumbers
        {
            get
            {
                return _calibrationCertificate.CalibrationInstrument.SerialNumber;
            }
        }

        public string CalibrationEquipmentTraceability
        {
            get
            {
                return _calibrationCertificate.CalibrationInstrument.CertificateName;
            }
        }

        /// <summary>
        /// Get the set for the passed nominated value
        /// </summary>
        /// <param name="nominatedValue"></param>
        /// <returns></returns>
        public ISetOfCalibrationReadings GetSetForNominatedValue(double nominatedValue)
        {
            // Returns the first set whose nominated value is within 0.01: with a set at 20.0, a
            // request for 20.005 returns it, while 20.02 finds no match.
            foreach (var set in ReadingValues)
            {
                if (Math.Abs(set.NominatedValue - nominatedValue) < 0.01)
                {
                    return set;
                }
            }

            // With no match, a new empty set is appended to the shared list and returned, so a
            // later call with the same value finds it.
            var result = new SetOfCurveXReadings(nominatedValue);
            ReadingValues.Add(result);
            return result;
        }
    }
}
