/*
 * Holds the reference instrument's name, serial number and certificate name, filled from
 * "CalibrationInstrument." keys.
 */
namespace DRADELIX.Certificate.Generator.Engine
{
    internal class CalibrationInstrument
    {
        public string Name { get; set; }

        public string SerialNumber { get; set; }

        public string CertificateName { get; set; }
    }
}
