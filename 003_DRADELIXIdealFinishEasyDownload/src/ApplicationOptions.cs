/*
 * Holds four user settings and copies them to and from ApplicationOptionsPersistance, creating a
 * new store object for each Load or Save. Load falls back to false or an empty string for any key
 * that is missing or cannot be read. Save logs any exception instead of rethrowing it, so callers
 * get no failure signal.
 */
using System;
using log4net;
using DRADELIX.IdealFinish.EasyDownload.Utilities;

namespace DRADELIX.IdealFinish.EasyDownload
{
    public class ApplicationOptions
    {
        static private ILog s_Log = LogManager.GetLogger("ApplicationOptions");
        public bool AlwaysDownload { get; set; }
        public string DownloadFolder { get; set; }
        public string PrinterFolder { get; set; }
        public bool OverwriteExistingPrintedFile { get; set; }
        public ApplicationOptions()
        {
        }
        public void Load()
        {
            var rs = new ApplicationOptionsPersistance();
            AlwaysDownload = rs.Get("AlwaysDownload", false);
            OverwriteExistingPrintedFile = rs.Get("OverwriteExistingPrintedFile", false);
            DownloadFolder = rs.Get("DownloadFolder", "");
            PrinterFolder = rs.Get("PrinterFolder", "");
        }
        public void Save()
        {
            try
            {
                var rs = new ApplicationOptionsPersistance();
                rs.Save("AlwaysDownload", AlwaysDownload);
                rs.Save("OverwriteExistingPrintedFile", OverwriteExistingPrintedFile);
                rs.Save("DownloadFolder", DownloadFolder);
                rs.Save("PrinterFolder", PrinterFolder);
            }
            catch (Exception e)
            {
                // Each rs.Save call rewrites the store, so a failure part-way through leaves the
                // earlier keys already saved.
                s_Log.Error("Failed to save file", e);
            }
        }
    }
}
