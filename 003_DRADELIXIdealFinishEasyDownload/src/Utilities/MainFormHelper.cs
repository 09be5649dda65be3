/*
 * Wires click handlers through a menu tree. The top-level call, with item null, attaches
 * itemClicked to the menu strip and dropDown to each top-level item that has children. Recursion
 * then attaches dropDown to each nested menu item that has its own drop-down.
 */
using System.Windows.Forms;

namespace DRADELIX.IdealFinish.EasyDownload.Utilities
{
    internal class MainFormHelper
    {
        public static void CreateEvents(MenuStrip menu, ToolStripMenuItem item, ToolStripItemClickedEventHandler itemClicked ,ToolStripItemClickedEventHandler dropDown)
        {
            if (item == null)
            {
                // Every top-level item must be a ToolStripMenuItem, because the foreach casts each
                // one.
                foreach (ToolStripMenuItem i in menu.Items)
                {
                    if (i.HasDropDownItems)
                    {
                        i.DropDownItemClicked += dropDown;
                        CreateEvents(menu, i,itemClicked, dropDown);
                    }
                }
                menu.ItemClicked += itemClicked;
                return;
            }

            foreach (var di in item.DropDownItems)
            {
                // Separators and other items that are not menu items are skipped here.
                var item2 = di as ToolStripMenuItem;
                if (item2 != null)
                {
                    if (item2.HasDropDownItems)
                    {
                        item2.DropDownItemClicked += dropDown;
                        CreateEvents(menu, item2, itemClicked, dropDown);
                    }
                }
            }
        }
    }
}
