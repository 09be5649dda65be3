/*
 * Main window that sends menu clicks, keyed by each item's Tag string, to Handler.DoCommand. On
 * DoIdle it walks every menu level so that Handler.UpdateCommand can set each item's state.
 */
using System.Windows.Forms;
using DRADELIX.IdealFinish.EasyDownload.Utilities;

namespace DRADELIX.IdealFinish.EasyDownload
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            MainFormHelper.CreateEvents(menuStrip, null, MenuItemClicked, MenuItemClicked);
        }

        private void MenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a string Tag, such as the top-level File, Tools and Help menus, send
            // null.
            Handler.DoCommand(e.ClickedItem.Tag as string);
        }

        /// <summary>
        /// Lets the handler set the state of every menu item, nested ones included.
        /// </summary>
        public void DoIdle()
        {
            UpdateItems(menuStrip.Items);
        }

        private static void UpdateItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                Handler.UpdateCommand(item);
                var menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    // Recursing reaches submenu items at any depth, not only the first drop-down
                    // level.
                    UpdateItems(menuItem.DropDownItems);
                }
            }
        }
    }
}
