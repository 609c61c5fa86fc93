// Stands in for the SharpShell library: the base class of a context menu handler.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SharpShell.Interop;

namespace SharpShell.SharpContextMenu
{
    /// <summary>
    /// A context menu handler: the derived class says whether it has a menu for the selected items
    /// and builds it as a ContextMenuStrip; Explorer calls it through IShellExtInit and IContextMenu.
    /// </summary>
    public abstract class SharpContextMenu : IShellExtInit, IContextMenu
    {
        // The items of the menu last built, in the order QueryContextMenu listed them
        private List<ToolStripMenuItem> mlstMenuItems = new List<ToolStripMenuItem>();

        /// <summary>
        /// The handler's name: its DisplayName attribute, else its class name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                DisplayNameAttribute objAttribute = GetType().GetCustomAttribute<DisplayNameAttribute>();
                return objAttribute != null ? objAttribute.DisplayName : GetType().Name;
            }
        }

        /// <summary>
        /// The paths of the items selected in Explorer when the menu was asked for.
        /// </summary>
        protected IEnumerable<string> SelectedItemPaths { get; private set; }

        /// <summary>
        /// Whether this handler shows a menu for SelectedItemPaths.
        /// </summary>
        protected abstract bool CanShowMenu();

        /// <summary>
        /// Builds the menu for SelectedItemPaths.
        /// </summary>
        protected abstract ContextMenuStrip CreateMenu();

        #region IShellExtInit, IContextMenu

        void IShellExtInit.Initialize(IEnumerable<string> selectedItemPaths)
        {
            SelectedItemPaths = selectedItemPaths.ToList();
        }

        IList<string> IContextMenu.QueryContextMenu()
        {
            mlstMenuItems = new List<ToolStripMenuItem>();
            List<string> lstTexts = new List<string>();
            if (!CanShowMenu())
            {
                return lstTexts;
            }

            // A null menu adds nothing
            ContextMenuStrip objMenu = CreateMenu();
            if (objMenu != null)
            {
                AddItems(objMenu.Items, string.Empty, lstTexts);
            }
            return lstTexts;
        }

        void IContextMenu.InvokeCommand(int iCommand)
        {
            mlstMenuItems[iCommand].PerformClick();
        }

        #endregion

        /// <summary>
        /// Lists the menu items of objItems and, after each, those of its submenu.
        /// </summary>
        private void AddItems(ToolStripItemCollection objItems, string sParentText, List<string> lstTexts)
        {
            foreach (ToolStripMenuItem objItem in objItems.OfType<ToolStripMenuItem>())
            {
                string sText = sParentText + objItem.Text;
                mlstMenuItems.Add(objItem);
                lstTexts.Add(sText);
                AddItems(objItem.DropDownItems, sText + " > ", lstTexts);
            }
        }
    }
}
