// Stands in for the SharpShell library: the calls Explorer makes on a shell extension, in plain
// managed form (selected paths, menu item texts and indexes, an Icon) instead of COM structures.
using System.Collections.Generic;
using System.Drawing;

namespace SharpShell.Interop
{
    /// <summary>
    /// How Explorer asks an icon overlay handler about the items it draws.
    /// </summary>
    public interface IShellIconOverlayIdentifier
    {
        /// <summary>
        /// Whether the item at sPath, with the given attributes, gets this handler's overlay.
        /// </summary>
        bool IsMemberOf(string sPath, FILE_ATTRIBUTE attributes);

        /// <summary>
        /// The overlay icon, asked for once when the handler is loaded.
        /// </summary>
        Icon GetOverlayInfo();

        /// <summary>
        /// The handler's priority among overlays competing for one item (0 is the highest).
        /// </summary>
        int GetPriority();
    }

    /// <summary>
    /// How Explorer hands a shell extension the items selected when it is called.
    /// </summary>
    public interface IShellExtInit
    {
        void Initialize(IEnumerable<string> selectedItemPaths);
    }

    /// <summary>
    /// How Explorer asks a context menu handler for its menu and clicks one of its items.
    /// </summary>
    public interface IContextMenu
    {
        /// <summary>
        /// The handler's menu items for the selection given to Initialize, in menu order with a
        /// submenu's items after their parent, each as its text path ("Parent > Child");
        /// empty when the handler shows no menu.
        /// </summary>
        IList<string> QueryContextMenu();

        /// <summary>
        /// Clicks the item at index iCommand of the list QueryContextMenu returned last.
        /// </summary>
        void InvokeCommand(int iCommand);
    }
}
