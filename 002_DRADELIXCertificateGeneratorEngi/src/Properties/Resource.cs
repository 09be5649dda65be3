using System.IO;

namespace DRADELIX.Certificate.Generator.Engine.Properties
{
    /// <summary>
    /// The engine's embedded resources. BasierSquare-Regular.otf is a blank placeholder: the
    /// certificate font is not shipped with the source.
    /// </summary>
    internal static class Resource
    {
        internal static byte[] BasierSquare_Regular
        {
            get
            {
                using (var input = typeof(Resource).Assembly.GetManifestResourceStream("BasierSquare-Regular.otf"))
                using (var output = new MemoryStream())
                {
                    input.CopyTo(output);
                    return output.ToArray();
                }
            }
        }
    }
}
