/*
 * Maps string command ids, taken from menu item tags, to actions. UpdateCommand enables items
 * whose tag is one of three ids, and DoCommand runs the matching action: opening the log files,
 * the about dialog or the options dialog, or closing the main form.
 */
using System.Windows.Forms;
using DRADELIX.IdealFinish.EasyDownload.Dialogs;
using DRADELIX.IdealFinish.EasyDownload.Utilities;

namespace DRADELIX.IdealFinish.EasyDownload
{
    internal class Handler
    {
        public static void UpdateCommand(ToolStripItem item)
        {
            var commandId = item.Tag as string;
            switch (commandId)
            {
                case "LOG_FILE":
                case "HELP_ABOUT":
                case "TOOLS_OPTIONS":
                    {
                        // Items with any other tag, including EXIT and items whose Tag is not a
                        // string, keep whatever Enabled state they already have.
                        item.Enabled = true;
                    }
                    break;
            }

        }

        public static void DoCommand(string commandId)
        {
            switch (commandId)
            {
                case "LOG_FILE":
                    {
                        var logger = new Logger();
                        logger.ViewApplicationLogFiles(false);
                    }
                    break;
                case "HELP_ABOUT":
                    {
                        using (var dlg = new HelpAbout())
                        {
                            dlg.ShowDialog();
                        }
                    }
                    break;
                case "TOOLS_OPTIONS":
                    {
                        using (var dlg = new ApplicationOptionsForm())
                        {
                            if (dlg.ShowDialog() == DialogResult.OK)
                            {
                                // SaveSettings runs only when the dialog returns OK, so cancelling
                                // never calls it.
                                dlg.SaveSettings();
                            }
                        }
                    }
                    break;
                case "EXIT":
                    {
                        Program.MainForm.Close();
                    }
                    break;
                default:
                    // Null or empty ids, such as from items with no string tag, are ignored
                    // silently; any other unknown id shows a message box.
                    if (!string.IsNullOrEmpty(commandId))
                    {
                        MessageBox.Show(string.Format("Invalid Message '{0}'", commandId));
                    }
                    break;
            }


        }
    }
}
