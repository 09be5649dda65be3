/*
 * Holds the data logger's serial number, description and numeric type, filled from "Logger." keys.
 */
namespace DRADELIX.Certificate.Generator.Engine
{
    internal class Logger
    {
        public string SerialNumber { get; set; }

        public string Description { get; set; }

        public int Type { get; set; }
    }
}
