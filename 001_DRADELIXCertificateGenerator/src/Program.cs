/*
 * Command-line entry point that writes a calibration certificate from three arguments: the
 * signature file, the certificate data file and the output path. If the data loads, a full
 * certificate is written, otherwise a blank one. Any exception triggers one more attempt at a
 * blank certificate.
 */
using System;

namespace DRADELIX.Certificate.Generator
{
    class Program
    {
        static int Main(string[] args)
        {
            // Exit code 2 means the arguments were wrong and nothing was written.
            if (args.Length != 3)
            {
                Console.WriteLine("Invalid number of arguments");
                return 2;
            }

            string signatureFile = args[0];
            string certificateData = args[1];
            string outputFile = args[2];

            try
            {
                Engine.CalibrationCertificate calcert = new Engine.CalibrationCertificate(signatureFile);

                if (calcert.LoadFromFile(certificateData) == true)
                {
                    calcert.Generate(outputFile);
                }
                else
                {
                    calcert.GenerateBlank(outputFile);
                }
            }
            catch(Exception ex)
            {
                // If this fallback also fails, its error is discarded, so the original exception's
                // message is reported and the program exits with 5.
                try
                {
                    Engine.CalibrationCertificate calcert = new Engine.CalibrationCertificate(signatureFile);
                    calcert.GenerateBlank(outputFile);
                    return 0;
                }
                catch{ }
                
                Console.WriteLine(string.Format("Unhandled exception {0}", ex.Message));
                return 5;
            }
            

            return 0;
        }
    }
}
