/*
 * Certificate writer built without a calibration run. The base gets a null run, so FileName stays
 * null until CreateBlank supplies one.
 */
using System.IO;

namespace DRADELIX.Certificate.Generator.Engine.Writer.CurveX
{
    class BlankCertificateWriter : CertificateWriter
    {
        internal BlankCertificateWriter(ApplicationOptions options, TextWriter output)
            : base(null /* No logger data*/, options, output)
        {
        }

        protected override string LoggerName
        {
            get { return "No valid certificate"; }
        }
    }
}
