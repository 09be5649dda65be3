/*
 * Edits the shared Program.ApplicationOptions. The constructor copies the four settings into the
 * controls, and SaveSettings copies them back and persists them. Until SaveSettings runs, the
 * options stay as they were.
 */
using System.Windows.Forms;

namespace DRADELIX.IdealFinish.EasyDownload.Dialogs
{
    public partial class ApplicationOptionsForm : Form
    {
        public ApplicationOptionsForm()
        {
            InitializeComponent();
            var options = Program.ApplicationOptions;
            checkBoxAlwaysDownload.Checked = options.AlwaysDownload;
            checkBoxOverwriteExistingPrintedFile.Checked = options.OverwriteExistingPrintedFile;
            textBoxDownloadFolder.Text = options.DownloadFolder;
            textBoxPrinterFolder.Text = options.PrinterFolder;
        }

        public void SaveSettings()
        {
            var options = Program.ApplicationOptions;
            options.AlwaysDownload = checkBoxAlwaysDownload.Checked;
            options.OverwriteExistingPrintedFile = checkBoxOverwriteExistingPrintedFile.Checked;
            options.DownloadFolder = textBoxDownloadFolder.Text;
            options.PrinterFolder = textBoxPrinterFolder.Text;
            // Persists all four values together, so a freshly loaded ApplicationOptions reads them
            // back.
            options.Save();
        }
    }
}
