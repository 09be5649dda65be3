using System.Text;

namespace DRADELIX.Certificate.Generator.Engine.Utilities
{
    /// <summary>
    /// Check value of a certificate data file: the standard CRC-32 of the text's UTF-8 bytes.
    /// </summary>
    public class Crc32
    {
        public uint ComputeLoggerHash(string text)
        {
            return System.IO.Hashing.Crc32.HashToUInt32(Encoding.UTF8.GetBytes(text));
        }
    }
}
