/*
 * About box that fills in the application's product name and the executing assembly's version
 * after the designer layout is built.
 */
using System.Reflection;
using System.Windows.Forms;

namespace DRADELIX.IdealFinish.EasyDownload.Dialogs
{
    public partial class HelpAbout : Form
    {
        public HelpAbout()
        {
            InitializeComponent();
            labelProductName.Text = Application.ProductName;
            labelVersion.Text = string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version);
        }
    }
}
