//------------------------------------------------------------------------------
// Strongly-typed resource class for Properties\Resources.resx.
//------------------------------------------------------------------------------

namespace ExceptionOverlayIcon.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up the overlay icon.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ExceptionOverlayIcon.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up the icon Exception, stored as the bytes of its .ico file.
        /// </summary>
        internal static global::System.Drawing.Icon Exception {
            get {
                byte[] obj = ((byte[])(ResourceManager.GetObject("Exception")));
                return new global::System.Drawing.Icon(new global::System.IO.MemoryStream(obj));
            }
        }
    }
}
