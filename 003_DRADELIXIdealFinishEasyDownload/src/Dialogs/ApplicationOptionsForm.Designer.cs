namespace DRADELIX.IdealFinish.EasyDownload.Dialogs
{
    partial class ApplicationOptionsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.checkBoxAlwaysDownload = new System.Windows.Forms.CheckBox();
            this.checkBoxOverwriteExistingPrintedFile = new System.Windows.Forms.CheckBox();
            this.labelDownloadFolder = new System.Windows.Forms.Label();
            this.textBoxDownloadFolder = new System.Windows.Forms.TextBox();
            this.labelPrinterFolder = new System.Windows.Forms.Label();
            this.textBoxPrinterFolder = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxAlwaysDownload
            // 
            this.checkBoxAlwaysDownload.AutoSize = true;
            this.checkBoxAlwaysDownload.Location = new System.Drawing.Point(12, 12);
            this.checkBoxAlwaysDownload.Name = "checkBoxAlwaysDownload";
            this.checkBoxAlwaysDownload.TabIndex = 0;
            this.checkBoxAlwaysDownload.Text = "Always download";
            // 
            // checkBoxOverwriteExistingPrintedFile
            // 
            this.checkBoxOverwriteExistingPrintedFile.AutoSize = true;
            this.checkBoxOverwriteExistingPrintedFile.Location = new System.Drawing.Point(12, 38);
            this.checkBoxOverwriteExistingPrintedFile.Name = "checkBoxOverwriteExistingPrintedFile";
            this.checkBoxOverwriteExistingPrintedFile.TabIndex = 1;
            this.checkBoxOverwriteExistingPrintedFile.Text = "Overwrite existing printed file";
            // 
            // labelDownloadFolder
            // 
            this.labelDownloadFolder.AutoSize = true;
            this.labelDownloadFolder.Location = new System.Drawing.Point(12, 70);
            this.labelDownloadFolder.Name = "labelDownloadFolder";
            this.labelDownloadFolder.Text = "Download folder";
            // 
            // textBoxDownloadFolder
            // 
            this.textBoxDownloadFolder.Location = new System.Drawing.Point(120, 67);
            this.textBoxDownloadFolder.Name = "textBoxDownloadFolder";
            this.textBoxDownloadFolder.Size = new System.Drawing.Size(250, 20);
            this.textBoxDownloadFolder.TabIndex = 2;
            // 
            // labelPrinterFolder
            // 
            this.labelPrinterFolder.AutoSize = true;
            this.labelPrinterFolder.Location = new System.Drawing.Point(12, 100);
            this.labelPrinterFolder.Name = "labelPrinterFolder";
            this.labelPrinterFolder.Text = "Printer folder";
            // 
            // textBoxPrinterFolder
            // 
            this.textBoxPrinterFolder.Location = new System.Drawing.Point(120, 97);
            this.textBoxPrinterFolder.Name = "textBoxPrinterFolder";
            this.textBoxPrinterFolder.Size = new System.Drawing.Size(250, 20);
            this.textBoxPrinterFolder.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(214, 135);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(295, 135);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            // 
            // ApplicationOptionsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 170);
            this.Controls.Add(this.checkBoxAlwaysDownload);
            this.Controls.Add(this.checkBoxOverwriteExistingPrintedFile);
            this.Controls.Add(this.labelDownloadFolder);
            this.Controls.Add(this.textBoxDownloadFolder);
            this.Controls.Add(this.labelPrinterFolder);
            this.Controls.Add(this.textBoxPrinterFolder);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplicationOptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxAlwaysDownload;
        private System.Windows.Forms.CheckBox checkBoxOverwriteExistingPrintedFile;
        private System.Windows.Forms.Label labelDownloadFolder;
        private System.Windows.Forms.TextBox textBoxDownloadFolder;
        private System.Windows.Forms.Label labelPrinterFolder;
        private System.Windows.Forms.TextBox textBoxPrinterFolder;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
