/*
 * Finds the files that log4net's root logger writes to and opens each one in its own Notepad
 * process. ApplicationLogFiles inspects the appenders on the root of the default hierarchy.
 * ViewApplicationLogFiles passes its flag through to choose between only the current files and,
 * for rolling appenders, their rolled-over files as well.
 */
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using log4net;
using log4net.Appender;

namespace DRADELIX.IdealFinish.EasyDownload.Utilities
{
    public class Logger
    {
        private string[] ApplicationLogFiles(bool all = true)
        {
            var list = new List<string>();
            // The cast requires the default log4net repository to be a Hierarchy; only appenders
            // attached to the root logger are examined.
            var root = (log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository();
            foreach (var iapp in root.Root.Appenders)
            {
                var rfApp = iapp as RollingFileAppender;
                if (rfApp != null)
                {
                    list.Add(rfApp.File);
                    if (all)
                    {
                        // Matches names in the same folder that start with the active file name
                        // followed by a dot, such as app.log.1 for app.log.
                        var rgFiles = Directory.GetFiles(Path.GetDirectoryName(rfApp.File), Path.GetFileName(rfApp.File) + ".*",
                            SearchOption.TopDirectoryOnly);
                        if (rgFiles != null)
                        {
                            list.AddRange(rgFiles);
                        }
                    }
                }
                else
                {
                    // RollingFileAppender derives from FileAppender, so it is tested first; plain
                    // file appenders contribute only their current file.
                    var fileApp = iapp as FileAppender;
                    if (fileApp != null)
                    {
                        list.Add(fileApp.File);
                    }
                }
            }
            return list.ToArray();
        }

        // Opens a file with notepad
        private void NotepadWithFile(string fileName)
        {
            var pProcess = new Process
            {
                StartInfo =
                {
                    FileName = "notepad.exe",
                    Arguments = "\"" + fileName + "\""
                }
            };
            pProcess.Start();
        }

        public void ViewApplicationLogFiles(bool viewAllLogFiles)
        {
            var rgNames = ApplicationLogFiles(viewAllLogFiles);
            foreach (var name in rgNames)
            {
                NotepadWithFile(name);
            }
        }
    }
}
