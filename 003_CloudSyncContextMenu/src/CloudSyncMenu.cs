using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;

using System.Resources;
using System.Data.SQLite;
using SharpShell.Attributes;
using SharpShell.SharpContextMenu;

namespace CloudSyncContextMenu
{
	/// <summary>
	/// Registered for all files and folders, so CanShowMenu must filter out items outside the sync
	/// root.
	/// </summary>
	[ComVisible(true)]
    [COMServerAssociation(AssociationType.AllFiles)]
    [COMServerAssociation(AssociationType.Directory)]
	[Guid("9C7C95D7-6430-4767-AA84-FC4243621CC0")]     
	internal class CloudSyncMenu : SharpContextMenu
	{
		/// <summary>
		/// Sets up the context menu's log file once per host process, before the first Log call.
		/// </summary>
		static CloudSyncMenu()
		{
			CloudSyncBase.Logger.Initialize(CloudSyncBase.DefineString.ContextMenuLoggerName);
		}

		/// <summary>
		/// Determines whether this instance can show a shell context menu with the specified selected file paths.
		/// </summary>
		/// <returns>
		///   <c>true</c> if this instance can show a shell context menu for the specified file paths; otherwise, <c>false</c>.
		/// </returns>
		protected override bool CanShowMenu()
		{
			// Only the first selected path decides whether the menu shows; the other selected
			// items are not checked.
			string sPath = SelectedItemPaths.First();

			// Invalid syncpath
			if( string.IsNullOrEmpty(sPath) ) {
				return false;
			}

			SQLiteConnection objDBConnection = null;

			try
            {
				// Check whether sync app was running
				Process[] objProcessName = Process.GetProcessesByName(CloudSyncBase.DefineString.AppName);
				// The menu appears only while the sync app process is running.
				if( objProcessName.Length == 0 )
				{
					CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Warning, "ContextMenu.CanShowMenu", CloudSyncBase.DefineString.m00111);
					return false;
				}

				// Read Local DB 
				if( !CloudSyncBase.DbHandlerBase.BaseInstance.OpenConnectionBase(ref objDBConnection) ) {
					CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Warning, "ContextMenu.CanShowMenu", CloudSyncBase.DefineString.m00112);
					return false;
				}

				// Get sync root path
				CloudSyncBase.UtilsBase.msApplicationRootPath = CloudSyncBase.DbHandlerBase.BaseInstance.GetPreferenceValueBase(ref objDBConnection, "SYNC_DIR_PATH");

				// The sync root path is invalid 
				if( string.IsNullOrEmpty(CloudSyncBase.UtilsBase.msApplicationRootPath) || !sPath.StartsWith(CloudSyncBase.UtilsBase.msApplicationRootPath, StringComparison.InvariantCultureIgnoreCase) ) {
					CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Warning, "ContextMenu.CanShowMenu", string.Format(CloudSyncBase.DefineString.m00114, sPath));
					return false;
				}

				// Get local item id
				long lLocalItemID = -1;
				// Folders and files are looked up separately, and a path that is not an existing
				// directory is looked up as a file.
				if( Directory.Exists(sPath) ) {
					lLocalItemID = CloudSyncBase.DbHandlerBase.BaseInstance.GetLocalItemIdForFolderBase(ref objDBConnection, sPath);
				} else {
					lLocalItemID = CloudSyncBase.DbHandlerBase.BaseInstance.GetLocalItemIdForFileBase(ref objDBConnection, sPath);
				}

				// The item is synced
				if( lLocalItemID > 0 &&  CloudSyncBase.DbHandlerBase.BaseInstance.CheckPathInSyncRoot(ref objDBConnection, sPath) ) {
                    return true;
                }

                CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Warning, "ContextMenu.CanShowMenu", string.Format(CloudSyncBase.DefineString.m00119, sPath));
                return false;
			} 
            catch (Exception ex)
            {
				CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00127, DisplayName), ex);
				return false;
			} 
            finally
            {
				// Close Local DB Connection
				CloudSyncBase.DbHandlerBase.BaseInstance.CloseDBConnectionBase(ref objDBConnection);
			}

		}

		/// <summary>
		/// Creates the context menu. This can be a single menu item or a tree of them.
		/// </summary>
		/// <returns>
		/// The context menu for the shell context menu.
		/// </returns>
		protected override ContextMenuStrip CreateMenu()
		{
			// Create the menu strip.
			var objMenu = new ContextMenuStrip();
			objMenu.ShowItemToolTips = true;

			try {

				// Add menuitem
				string sPath = SelectedItemPaths.First();

				// Returning null means this call adds no menu.
				if( string.IsNullOrEmpty(sPath) ) {
					return null;
				}

				ToolStripMenuItem objMainItem = new ToolStripMenuItem(CloudSyncBase.DefineString.AppName);

				ToolStripMenuItem objFileShare = new ToolStripMenuItem(CloudSyncBase.DefineString.MenuFileShare);
				// The handlers read SelectedItemPaths when clicked, not when the menu is built.
				objFileShare.Click += (sender, args) => Share();
				objMainItem.DropDownItems.Add(objFileShare);

				// The receive link is offered only when exactly one item is selected and that item
				// is a folder.
				if( SelectedItemPaths.Count() == 1 && Directory.Exists(sPath) ) {
					ToolStripMenuItem objFileReceive = new ToolStripMenuItem(CloudSyncBase.DefineString.MenuFileReceive);

					objFileReceive.Click += (sender, args) => FileReceive();
					objMainItem.DropDownItems.Add(objFileReceive);
				}

				objMenu.Items.Add(objMainItem);

			} catch (Exception ex) {
				CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
			}			
			return objMenu;
		}

		/// <summary>
		/// Show FileShare window
		/// </summary>
		private void Share()
		{
			try {				
				new Views.FrmFileShare { SelectedItemList = SelectedItemPaths }.Show();
			} catch (Exception ex) {
				CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
			}			
		}

		/// <summary>
		/// Show FileReceive window
		/// </summary>
		private void FileReceive()
		{
			try {
				new Views.FrmFileReceive { SelectedItemList = SelectedItemPaths }.Show();
			} catch (Exception ex) {
				CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
			}
		}

	}
}
