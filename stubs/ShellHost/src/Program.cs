// Stands in for Windows Explorer: loads a shell extension assembly, creates its COM-visible
// handler classes by CLSID the way COM would, asks each what Explorer asks about the paths given
// on the command line and prints the answers.
//
//   mono ShellHost.exe <handler.dll> <path>... [--invoke <item text>]
//
// An icon overlay handler is asked for its icon and priority, then whether each path is a member.
// A context menu handler is given all paths as one selection and asked for its menu; --invoke
// clicks the item with that text (its own text or its "Parent > Child" path).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SharpShell.Attributes;
using SharpShell.Interop;

namespace ShellHost
{
    internal static class Program
    {
        private const string msInvokeOption = "--invoke";

        private static int Main(string[] args)
        {
            List<string> lstPaths = new List<string>();
            string sInvokeText = null;
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == msInvokeOption && i + 1 < args.Length)
                {
                    sInvokeText = args[++i];
                }
                else
                {
                    // Passed on as written (Explorer hands extensions full paths), so they can be
                    // given in the form the sync program stores them
                    lstPaths.Add(args[i]);
                }
            }
            if (args.Length < 2 || lstPaths.Count == 0)
            {
                Console.Error.WriteLine("usage: ShellHost.exe <handler.dll> <path>... [" + msInvokeOption + " <item text>]");
                return 2;
            }

            Assembly objAssembly = Assembly.LoadFrom(Path.GetFullPath(args[0]));
            List<Type> lstClasses = GetComClasses(objAssembly);
            if (lstClasses.Count == 0)
            {
                Console.WriteLine(objAssembly.GetName().Name + ": no COM-visible class with a Guid");
                return 1;
            }

            int iResult = 0;
            foreach (Type objType in lstClasses)
            {
                Console.WriteLine("{" + objType.GUID.ToString().ToUpperInvariant() + "} " + objType.FullName);

                // COM creates the class through its default constructor, whatever its visibility
                object objServer = Activator.CreateInstance(objType, true);

                if (objServer is IShellIconOverlayIdentifier)
                {
                    AskOverlay((IShellIconOverlayIdentifier)objServer, lstPaths);
                }
                else if (objServer is IContextMenu)
                {
                    iResult = Math.Max(iResult, AskContextMenu(objType, objServer, lstPaths, sInvokeText));
                }
                else
                {
                    Console.WriteLine("  not a shell extension Explorer asks");
                }
            }
            return iResult;
        }

        /// <summary>
        /// The classes COM can create from the assembly: concrete classes that are COM-visible
        /// (by their own ComVisible attribute, else the assembly's, which defaults to visible) and
        /// carry a Guid, their CLSID.
        /// </summary>
        private static List<Type> GetComClasses(Assembly objAssembly)
        {
            ComVisibleAttribute objAssemblyVisible = objAssembly.GetCustomAttribute<ComVisibleAttribute>();
            bool bAssemblyVisible = objAssemblyVisible == null || objAssemblyVisible.Value;

            // Classes whose base can't be loaded here (WPF controls, under Mono) are left out: they
            // are not the COM classes, and Explorer never enumerates them either
            Type[] aTypes;
            try
            {
                aTypes = objAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                aTypes = ex.Types.Where(objType => objType != null).ToArray();
            }

            return aTypes.Where(objType =>
            {
                if (!objType.IsClass || objType.IsAbstract || objType.GetCustomAttribute<GuidAttribute>() == null)
                {
                    return false;
                }
                ComVisibleAttribute objVisible = objType.GetCustomAttribute<ComVisibleAttribute>();
                return objVisible != null ? objVisible.Value : bAssemblyVisible;
            }).ToList();
        }

        /// <summary>
        /// Asks an overlay handler what Explorer asks: its icon and priority once, then for each
        /// item whether the overlay is drawn on it.
        /// </summary>
        private static void AskOverlay(IShellIconOverlayIdentifier objOverlay, List<string> lstPaths)
        {
            Icon objIcon = objOverlay.GetOverlayInfo();
            Console.WriteLine("  icon overlay handler: icon " + objIcon.Width + "x" + objIcon.Height + ", priority " + objOverlay.GetPriority());

            foreach (string sPath in lstPaths)
            {
                if (!File.Exists(sPath) && !Directory.Exists(sPath))
                {
                    Console.WriteLine("  " + sPath + ": no such item");
                    continue;
                }
                FILE_ATTRIBUTE attributes = (FILE_ATTRIBUTE)File.GetAttributes(sPath);
                bool bMember = objOverlay.IsMemberOf(sPath, attributes);
                Console.WriteLine("  " + sPath + " [" + attributes + "]: " + (bMember ? "member" : "not member"));
            }
        }

        /// <summary>
        /// Gives a context menu handler the selection and asks for its menu; clicks the item whose
        /// text is sInvokeText when one is given. Returns 1 when that item is not in the menu.
        /// </summary>
        private static int AskContextMenu(Type objType, object objServer, List<string> lstPaths, string sInvokeText)
        {
            Console.WriteLine("  context menu handler, selection: " + string.Join(", ", lstPaths));

            string sMissing = lstPaths.FirstOrDefault(sPath => !File.Exists(sPath) && !Directory.Exists(sPath));
            if (sMissing != null)
            {
                Console.WriteLine("  " + sMissing + ": no such item");
                return 0;
            }

            // Explorer calls only the handlers registered for every selected item
            string sUncovered = lstPaths.FirstOrDefault(sPath => !IsRegisteredFor(objType, sPath));
            if (sUncovered != null)
            {
                Console.WriteLine("  not asked: not registered for " + sUncovered);
                return 0;
            }

            ((IShellExtInit)objServer).Initialize(lstPaths);
            IContextMenu objMenu = (IContextMenu)objServer;
            IList<string> lstItems = objMenu.QueryContextMenu();
            if (lstItems.Count == 0)
            {
                Console.WriteLine("  menu: not shown");
                return 0;
            }

            Console.WriteLine("  menu:");
            foreach (string sItem in lstItems)
            {
                string[] sParts = sItem.Split(new[] { " > " }, StringSplitOptions.None);
                Console.WriteLine("    " + new string(' ', 2 * (sParts.Length - 1)) + sParts.Last());
            }

            if (sInvokeText == null)
            {
                return 0;
            }
            int iCommand = lstItems.IndexOf(sInvokeText);
            if (iCommand < 0)
            {
                iCommand = lstItems.ToList().FindIndex(sItem => sItem.Split(new[] { " > " }, StringSplitOptions.None).Last() == sInvokeText);
            }
            if (iCommand < 0)
            {
                Console.WriteLine("  no menu item '" + sInvokeText + "'");
                return 1;
            }
            Console.WriteLine("  invoking '" + lstItems[iCommand] + "'");
            try
            {
                Invoke(objMenu, iCommand);
            }
            catch (Exception ex)
            {
                // Explorer gets a failed HRESULT back and carries on; here the reason is printed
                // (under Mono a window hosting WPF can't be opened)
                Console.WriteLine("  invoke failed: " + ex.GetType().Name + ": " + ex.Message);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Clicks the menu item and, like Explorer, keeps running while a window it opened is open.
        /// </summary>
        private static void Invoke(IContextMenu objMenu, int iCommand)
        {
            objMenu.InvokeCommand(iCommand);
            if (Application.OpenForms.Count > 0)
            {
                Application.Run(Application.OpenForms[0]);
            }
        }

        /// <summary>
        /// Whether a registration of the handler (COMServerAssociation) covers the item: AllFiles
        /// a file, Directory a folder, AllFilesAndFolders either.
        /// </summary>
        private static bool IsRegisteredFor(Type objType, string sPath)
        {
            bool bIsFolder = Directory.Exists(sPath);
            return objType.GetCustomAttributes<COMServerAssociationAttribute>(true).Any(objAssociation =>
                objAssociation.AssociationType == AssociationType.AllFilesAndFolders
                || (objAssociation.AssociationType == AssociationType.AllFiles && !bIsFolder)
                || (objAssociation.AssociationType == AssociationType.Directory && bIsFolder));
        }
    }
}
