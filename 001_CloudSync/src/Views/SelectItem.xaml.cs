/*
 * Lets the user choose which server folders to sync from a tree loaded from the server. The
 * constructor starts a background load that shows a loading overlay and disables Update. The
 * completion handler builds the tree, keeps the raw node lists in TreeViewModel's static
 * properties, and enables Update only if the server allows adding sync folders. Right-clicking
 * selects a node for the sync-option dialog, and SetSyncDirection applies a direction and delete
 * setting to a node. Update sends every checked item, refreshes the local folder list in the
 * background and closes the window when that finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CloudSync.CloudSync_SyncAPI;
using CloudSync.FenmeBex;
using CloudSync.Helpers;
using CloudSyncBase;

namespace CloudSync.Views
{
	/// <summary>
	///  Select Items to Sync
	/// </summary>
	public partial class SelectItem : Window
	{
		/// <summary>
		/// Gets or sets the sync direction
		/// </summary>
		public int SyncDirection { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectItem"/> class.
		/// </summary>
		public SelectItem()
		{
			this.InitializeComponent();
			this.CreateTreeView();
		}

		private void CreateTreeView()
		{
			// The overlay and the disabled Update button stay in place until
			// bg_GetTreeNodeListCompleted runs, and btnUpdate_Click checks the overlay to ignore
			// clicks during loading.
			this.gridLoading.Visibility = Visibility.Visible;
			this.btnUpdate.IsEnabled = false;

			BackgroundWorker bg = new BackgroundWorker();
			bg.DoWork += new DoWorkEventHandler(bg_GetTreeNodeList);
			bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bg_GetTreeNodeListCompleted);
			bg.RunWorkerAsync();
		}

		/// <summary>
		/// Runs on a worker thread. Any exception is logged and folded into ErrorMessage, so the
		/// completion handler gets a GetAllSyncItemsResult rather than an exception in e.Error.
		/// </summary>
		private void bg_GetTreeNodeList(object sender, DoWorkEventArgs e)
		{
			GetAllSyncItemsResult objResult = new GetAllSyncItemsResult();

			try
			{
				objResult = CloudAccess.GetTreeNodeList();
			}
			catch (Exception ex)
			{
				Logger.Log(LoggingLevel.Exception, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
				objResult.ErrorMessage = ex.Message;
			}

			e.Result = objResult;
		}

		/// <summary>
		/// Runs on the thread that started the worker, so it can touch controls. The finally block
		/// collapses the overlay whatever happens, including a failed cast or tree build.
		/// </summary>
		private void bg_GetTreeNodeListCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				this.lblLoadingMessage.Text = Application.Current.FindResource("SSBuildingFolderTree").ToString();
				GetAllSyncItemsResult objResult = (GetAllSyncItemsResult)e.Result;

				if (!string.IsNullOrEmpty(objResult.ErrorMessage))
				{
					// IsInternetDownError is given the message before IsInternetDown is read, and
					// that flag picks a fixed offline message over the server's error text.
					Utils.IsInternetDownError(objResult.ErrorMessage);
					this.errorControl.Message = Utils.IsInternetDown ? Application.Current.FindResource("LoginInternetIsDown").ToString() :
						Utils.Instance.ShowError(objResult.ErrorMessage, false);
				}
				else
				{
					TreeViewModel.TreeChildNodes = objResult.ChildLevelItems;
					TreeViewModel.TreeSyncNodes = objResult.SyncItems;
					this.tvAccount.ItemsSource = TreeViewModel.BuildTreeView(objResult);
				}

				// Checked after both the error and the success branch; without permission the
				// button stays disabled and its tooltip holds the explanation resource.
				if (objResult.AllowAddSyncFolder)
				{
					this.btnUpdate.IsEnabled = true;
				}
				else
				{
					this.btnUpdate.ToolTip = Application.Current.FindResource("SSBtnUpdateToolNoPermission");
					this.btnUpdate.IsEnabled = false;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LoggingLevel.Exception, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
				this.errorControl.Message = ex.Message;
			}
			finally
			{
				this.gridLoading.Visibility = Visibility.Collapsed;
			}
		}

		private void btnUpdate_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Ignores clicks while the overlay is up, whether during the first load or after
				// an update has started.
				if (this.gridLoading.Visibility == Visibility.Visible)
				{
					return;
				}

				this.errorControl.Visibility = Visibility.Collapsed;

				// An empty selection is allowed but must be confirmed; Cancel returns before
				// anything is sent to the server.
				List<SyncItems> updatedSelectedSyncNodes = TreeViewModel.GetAllCheckedItems((List<TreeViewModel>)this.tvAccount.ItemsSource);
				
				////check for uncheck all items
				if (updatedSelectedSyncNodes.Count == 0 && MessageBox.Show(Application.Current.FindResource(
					"SSMsgUncheckedFolders").ToString(), Application.Current.FindResource("SSMBTUpdateSync").ToString(), MessageBoxButton.OKCancel, MessageBoxImage.Question)
					== MessageBoxResult.Cancel)
				{
					return;
				}

				// This call is synchronous and holds the UI thread until the server answers.
				AddSyncFolderResult objResult = CloudAccess.UpdateAllSyncItems(updatedSelectedSyncNodes.ToArray());
				
				if (!string.IsNullOrEmpty(objResult.ErrorMessage))
				{
					this.errorControl.Message = Utils.Instance.ShowError(objResult.ErrorMessage, false);
				}
				else
				{
					////save mappingid if not present
					if (Utils.bSSOUser && string.IsNullOrEmpty(Utils.msMappingID))
					{
						// Only SSO users with no stored mapping ID take the ID returned by the
						// update, keeping it in memory and in the registry as a binary value.
						Utils.msMappingID = objResult.MappingID;
						RegistryHelper.Instance.WriteIntoRegistry(DefineString.RegKeyMappingID, Utils.msMappingID, Microsoft.Win32.RegistryValueKind.Binary);
					}

					// Hiding the message and the tree turns the overlay into a plain busy
					// indicator; objWorker_RunWorkerCompleted closes the window once
					// bg_GetSyncFolderList returns.
					this.lblLoadingMessage.Visibility = Visibility.Hidden;
					this.gridLoading.Visibility = Visibility.Visible;
					this.tvAccount.Visibility = Visibility.Hidden;

					BackgroundWorker objWorker = new BackgroundWorker();
					objWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(objWorker_RunWorkerCompleted);
					objWorker.DoWork += new DoWorkEventHandler(bg_GetSyncFolderList);
					objWorker.RunWorkerAsync();
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LoggingLevel.Exception, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
				this.errorControl.Message = ex.Message;
				// Lets the window grow in height to fit the error message.
				SizeToContent = SizeToContent.Height;
			}
		}

		private void objWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.Close();
		}

		private void bg_GetSyncFolderList(object sender, DoWorkEventArgs e)
		{
			// GetSyncFolderList reports through the ref flag whether the archive message is
			// needed.
			bool isArchive = false;
			Utils.GetSyncFolderList(false, ref isArchive, false);

			////check for 260 char
			if (isArchive)
			{
				string path = UtilsBase.msApplicationRootPath;
				// Dropping a trailing backslash makes Path.GetDirectoryName return the parent
				// folder: C:\Data\Root\ becomes C:\Data\Root and then C:\Data, while with the
				// backslash kept the result would be C:\Data\Root.
				if (UtilsBase.msApplicationRootPath.EndsWith("\\"))
				{
					path = path.Substring(0, path.Length - 1);
				}

				MessageBox.Show(string.Format(Application.Current.FindResource("SSMsgArchive").ToString(), Path.GetDirectoryName(path)), 
					Application.Current.FindResource("SSMBTUpdateSync").ToString(), MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}
		}

		private void SelectSyncOption_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.errorControl.Visibility = Visibility.Collapsed;
				// The node is the tree's current selection, which a right-click also sets through
				// TreeViewItem_PreviewMouseRightButtonDown.
				TreeViewModel selectedNode = (TreeViewModel)this.tvAccount.SelectedItem;

				if (selectedNode == null)
				{
					this.errorControl.Message = Application.Current.FindResource("SSErrTVSelectNode").ToString();
				}
				else
				{
					// Owner keeps the dialog over this window; ShowDialog blocks until it closes.
					SelectSyncOption objWindow = new SelectSyncOption() { SelectedNode = selectedNode, Owner = this };
					objWindow.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LoggingLevel.Exception, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
				this.errorControl.Message = ex.Message;
			}
		}

		/// <summary>
		/// Recursively climbs while each parent is checked and returns the highest node reached.
		/// Example: with A checked, B checked under A and C under B, a call on C returns A; if B
		/// were unchecked it would return C itself.
		/// </summary>
		private TreeViewModel GetFirstLevelParentNode(TreeViewModel selectedNode)
		{
			if (selectedNode._parent != null)
			{
				TreeViewModel parentNode = selectedNode._parent;
				if (parentNode.IsChecked == true)
				{
					selectedNode = this.GetFirstLevelParentNode(parentNode);
				}
			}

			return selectedNode;
		}

		/// <summary>
		/// Set Sync Direction
		/// </summary>
		/// <param name="sPath">folder path</param>
		/// <param name="syncDirection">value of direction: in, out, both</param>
		/// <param name="iDisableDelete">disable to delete dir: dir can be deleted, value = 1; dir can't be deleted,value = 2, 0 = no change</param>
		/// <param name="selectedNode">selected node</param>
		public void SetSyncDirection(string sPath, short syncDirection, short iDisableDelete, TreeViewModel selectedNode)
		{
			try
			{
				this.errorControl.Visibility = Visibility.Collapsed;
				// SetSelectedNode gets the whole tree from ItemsSource along with the node,
				// direction and delete setting.
				TreeViewModel.SetSelectedNode(selectedNode, syncDirection, iDisableDelete, (List<TreeViewModel>)this.tvAccount.ItemsSource);

				// Setting false first makes the final assignment a change to true even when the
				// node was already checked, so anything that reacts to IsChecked changes runs
				// again.
				selectedNode.IsChecked = false;
				selectedNode.IsChecked = true;

				Logger.Log(LoggingLevel.Info, MethodInfo.GetCurrentMethod().Name, "Path checked:" + selectedNode.FolderPath);
			}
			catch (Exception ex)
			{
				Logger.Log(LoggingLevel.Exception, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
				this.errorControl.Message = ex.Message;
			}
		}

		private void TreeViewItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			try
			{
				// The press may land on text or a border inside the item, so the search climbs to
				// the enclosing TreeViewItem.
				TreeViewItem treeViewItem = VisualUpwardSearch<TreeViewItem>(e.OriginalSource as DependencyObject);

				if (treeViewItem != null)
				{
					// Selecting on right-click makes SelectedItem the node under the pointer;
					// marking the event handled stops further routing of this press.
					treeViewItem.IsSelected = true;
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(LoggingLevel.Exception, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
				this.errorControl.Message = ex.Message;
			}
		}

		/// <summary>
		/// Returns source itself when it is already a T, otherwise the nearest ancestor of type T,
		/// or null if there is none. Visual parents are preferred, and the logical parent is used
		/// for elements that are not visuals, such as text content, or when there is no visual
		/// parent.
		/// </summary>
		static T VisualUpwardSearch<T>(DependencyObject source) where T : DependencyObject
		{
			DependencyObject returnVal = source;

			while (returnVal != null && !(returnVal is T))
			{
				DependencyObject tempReturnVal = null;
				if (returnVal is System.Windows.Media.Visual || returnVal is System.Windows.Media.Media3D.Visual3D)
				{
					tempReturnVal = System.Windows.Media.VisualTreeHelper.GetParent(returnVal);
				}
				if (tempReturnVal == null)
				{
					returnVal = System.Windows.LogicalTreeHelper.GetParent(returnVal);
				}
				else
				{
					returnVal = tempReturnVal;
				}
			}

			return returnVal as T;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The confirmation applies only once a tree has loaded or an error is showing; if
				// nothing is checked and the user answers Yes, the window closes and the user is
				// logged off.
				if (this.tvAccount.ItemsSource != null || this.errorControl.Visibility == Visibility.Visible)
				{
					List<TreeViewModel> oItems = (List<TreeViewModel>)this.tvAccount.ItemsSource;
					if (TreeViewModel.GetAllCheckedItems(oItems).Count == 0 && 
						(MessageBox.Show(Application.Current.FindResource("SSMsgCancelSSConfirm").ToString(), Application.Current.FindResource("SSMBTCancelSync").ToString(), 
						MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes))
					{
						this.Close();
						Utils.LogOff(string.Empty);
						return;
					}
				}

				// Otherwise the window just closes and the selections are not sent.
				this.errorControl.Visibility = Visibility.Collapsed;
				this.Close();
			}
			catch (Exception ex)
			{
				Logger.Log(LoggingLevel.Exception, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
				this.errorControl.Message = ex.Message;
				SizeToContent = SizeToContent.Height;
			}
		}
	}
}
