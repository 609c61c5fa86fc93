// Stands in for the SharpShell library: the base class of an icon overlay handler.
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using SharpShell.Interop;

namespace SharpShell.SharpIconOverlayHandler
{
    /// <summary>
    /// An icon overlay handler: the derived class says which items get its overlay, the icon and
    /// its priority; Explorer calls it through IShellIconOverlayIdentifier.
    /// </summary>
    public abstract class SharpIconOverlayHandler : IShellIconOverlayIdentifier
    {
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
        /// Whether the item at path, with the given attributes, shows this overlay.
        /// </summary>
        protected abstract bool CanShowOverlay(string path, FILE_ATTRIBUTE attributes);

        /// <summary>
        /// The icon drawn over the items this handler accepts.
        /// </summary>
        protected abstract Icon GetOverlayIcon();

        /// <summary>
        /// The priority among overlays for one item, 0 (highest) to 100.
        /// </summary>
        protected abstract int GetPriority();

        #region IShellIconOverlayIdentifier

        bool IShellIconOverlayIdentifier.IsMemberOf(string sPath, FILE_ATTRIBUTE attributes)
        {
            return CanShowOverlay(sPath, attributes);
        }

        Icon IShellIconOverlayIdentifier.GetOverlayInfo()
        {
            return GetOverlayIcon();
        }

        int IShellIconOverlayIdentifier.GetPriority()
        {
            return GetPriority();
        }

        #endregion
    }
}
