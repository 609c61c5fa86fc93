// Stands in for the SharpShell library: the registration attributes the shell extensions carry.
using System;

namespace SharpShell.Attributes
{
    /// <summary>
    /// The kinds of shell items a shell extension is registered for.
    /// </summary>
    public enum AssociationType
    {
        /// <summary>Every file (not folders).</summary>
        AllFiles,
        /// <summary>Every file and every folder.</summary>
        AllFilesAndFolders,
        /// <summary>Every folder.</summary>
        Directory
    }

    /// <summary>
    /// Names a kind of shell item the extension is registered for; a class may carry several.
    /// Explorer offers an item only to the extensions registered for its kind.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class COMServerAssociationAttribute : Attribute
    {
        public COMServerAssociationAttribute(AssociationType associationType)
        {
            AssociationType = associationType;
        }

        /// <summary>
        /// The kind of item this registration covers.
        /// </summary>
        public AssociationType AssociationType { get; private set; }
    }
}
