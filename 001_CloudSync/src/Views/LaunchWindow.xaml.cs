using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using CloudSyncBase;
using CloudSync.Helpers;
using CloudSync.FenmeBex;

namespace CloudSync.Views
{
    /// <summary>
    /// Interaction logic for LaunchWindow.xaml
    /// </summary>
    public partial class LaunchWindow : Window
    {
        #region Constructor

        public LaunchWindow()
        {
            try
            {
                InitializeComponent();

                Title = string.Format("{0} {1}", DefineString.AppName, Application.Current.FindResource("SetupTitle"));

                this.ResizeMode = ResizeMode.CanMinimize;

                tbAppVersion.Text = string.Format(Application.Current.FindResource("ASVersion").ToString(), System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);

                // The stored sync path is preferred, with the default location used only when none
                // has been saved.
                txtSyncFolder.Text = string.IsNullOrEmpty(UtilsBase.msApplicationRootPath) ? Utils.msDefaultApplicationRootPath : UtilsBase.msApplicationRootPath;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, DefineString.m00072, ex);
            }
        }

        #endregion Constructor

        #region UI Events

        /// <summary>
        /// This event handler function is called when 'Get Started' button is clicked on Setup window.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnGetStarted_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CloudSync_SyncAPI.SyncFolderListResult SyncFolderListResult = CloudAccess.GetSyncFolderList();

                // A non-empty ErrorMessage means the folder list call failed, and setup stops
                // before any folder is created.
                if (!string.IsNullOrEmpty(SyncFolderListResult.ErrorMessage))
                {
                    //issue in API call, show the error message to user
                    System.Windows.MessageBox.Show(this, Utils.Instance.ShowError(SyncFolderListResult.ErrorMessage, false), Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                    return;
                }

                //there is no folder in user account, so nothing is available for sync
                if (SyncFolderListResult.PathList.Length == 0)
                {
                    Utils.msNotificationKey = string.Empty;

                    OpenSelectiveSyncWindow();

                    return;
                }

                //this will be the case when user has logged-in first time after installing the app
                bool bCheckRootPath = string.IsNullOrEmpty(UtilsBase.msApplicationRootPath);

                if (false == CheckAndCreateRootFolder(bCheckRootPath))
                {
                    return;
                }

                if (bCheckRootPath)
                {
                    Utils.FullSyncRequired = true;

                    // Login_Success runs only on first setup (and closes this window); when setup
                    // is reopened with an existing root, the sync settings are completed and the
                    // window closes here.
                    Utils.Login_Success();

                    // bCheckRootPath is false when user sync location is already there but this setup window is called from left navigator window
                }
                else
                {
                    //inform the windows service that a full sync is needed
                    //This flag is checked while starting Local Sync
                    Utils.SyncSettings_Complete(false); //in this case, no need full sync here after getting list, as it will be performed by 'StartSyncIfRequired' function later

                    Close();
                }

                UtilsBase.OpenFolder(UtilsBase.msApplicationRootPath);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, DefineString.m00073, ex);
            }
        }

        /// <summary>
        /// This function can be used to check and create the new "Cloud Drive" folder.
        /// If the current path is not default and a new path is chosen by user then the content of the old folder needs to be moved to the new path.
        /// </summary>
        private bool CheckAndCreateRootFolder(bool setRootPrefValue)
        {
            string sAppSyncRootPath = string.Empty;
            string sAppSyncOldRootPath = string.Empty;

            // On first setup the folder comes from the text box, which holds either the user's
            // choice or the default location.
            if (setRootPrefValue)
            {
                sAppSyncRootPath = txtSyncFolder.Text;
            }
            else
            {
                //Sanity check that this function should only be called if Preference Value for Sync folder is available.
                //Otherwise it will replace existing folder path with default pre-defined path.
                if (Directory.Exists(UtilsBase.msApplicationRootPath))
                {
                    return true;
                }
                else
                {
                    //in the case when earlier preference value is not set but yet need to set it to default path.
                    sAppSyncRootPath = UtilsBase.msApplicationRootPath;
                }
            }

            try
            {
                bool bBackupCurrentFolder = false;

                // This loop repeats while the chosen folder has content. Picking "No" and then
                // cancelling the folder dialog leaves the path unchanged, so the same prompt comes
                // back until the user picks "Yes" or an empty folder.
                while (Utils.HasChildren(sAppSyncRootPath, true))
                {
                    //if user select "No", then show dialog present to user in first step to select a path.
                    if (System.Windows.MessageBox.Show(System.Windows.Application.Current.FindResource("SetupMsgDefaultLocationExists").ToString(), System.Windows.Application.Current.FindResource("SetupMBTLocationError").ToString(), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning) == System.Windows.MessageBoxResult.No)
                    {
                        sAppSyncOldRootPath = Utils.SelectSyncLocation();

                        //Update path prefernece only if user selects a path, else keep it blank.
                        if (!string.IsNullOrEmpty(sAppSyncOldRootPath))
                        {
                            sAppSyncRootPath = sAppSyncOldRootPath;
                        }
                    }
                    else //for case when user selects YES, need to MOVE content of current sync location to new location available
                    {
                        // "Yes" means the existing content is moved aside into a backup folder
                        // rather than merged into the sync root.
                        bBackupCurrentFolder = true;
                        break;
                    }
                }

                //Check for backup of old Sync folder if current folder is not empty 
                try
                {
                    if (bBackupCurrentFolder)
                    {
                        // The backup name drops the last character of the sync path, which assumes
                        // the path ends in a separator, then appends "_old_" and a timestamp so
                        // the old folder sits beside the new one under a unique name.
                        sAppSyncOldRootPath = string.Format("{0}_old_{1}", sAppSyncRootPath.Substring(0, sAppSyncRootPath.Length - 1), DateTime.Now.ToString(Utils.BackupFolderUniqueDateTimeFormat));

                        // The move must happen before CreateDirectory so that a fresh, empty root
                        // is created at the original path.
                        Directory.Move(sAppSyncRootPath, sAppSyncOldRootPath);
                    }

                    Directory.CreateDirectory(sAppSyncRootPath);
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(string.Format(Application.Current.FindResource("ErrorCreatingPath").ToString(), DefineString.AppName), string.Format(Application.Current.FindResource("MBTFolderMissing").ToString(), DefineString.AppName), MessageBoxButton.OK);
                    Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Format(DefineString.m00133, sAppSyncRootPath, sAppSyncOldRootPath), ex);

                    //This exception might occur when there is any I/O issue or insuffiecient permissions to create folder.
                    //In either case, nothing much shold can be done from the application.
                    Utils.ApplicationShutDown();
                    return false;
                }

                // The preference, the in-memory path, the folder icon and the Quick Access link
                // are only set on first setup; otherwise the stored path is left as it is.
                if (setRootPrefValue)
                {
                    DbHandler.Instance.UpsertPreferenceValue("SYNC_DIR_PATH", sAppSyncRootPath);
                    UtilsBase.msApplicationRootPath = sAppSyncRootPath;

                    Utils.SetSyncRootFolderIcon(sAppSyncRootPath);
                    Utils.SetQuickAccessLink();
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, DefineString.m00074, exc);
                return false;
            }
        }

        /// <summary>
        /// This event handler function is called when 'Selective Sync' button is clicked on Setup window.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnSelectiveSync_Click(object sender, RoutedEventArgs e)
        {
            OpenSelectiveSyncWindow();
        }

        public void OpenSelectiveSyncWindow()
        {
            try
            {
                // The window is owned by this one so it stays in front of it, and ShowDialog
                // blocks until it closes.
                SelectItem objSelectItem = new SelectItem()
                {
                    Owner = this
                };

                objSelectItem.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// This event handler function is called when 'Change...' button is clicked on Setup window.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnSyncLocation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string sAppSyncRootPath = string.Empty;

                do
                {
                    sAppSyncRootPath = Utils.SelectSyncLocation();   //Select new path

                    // A cancelled dialog ends the loop without changing anything.
                    if (string.IsNullOrEmpty(sAppSyncRootPath))
                    {
                        break;
                    }

                    // A folder that already has content is refused, and clearing the path makes
                    // the loop ask again.
                    if (Utils.HasChildren(sAppSyncRootPath, true))
                    {
                        System.Windows.MessageBox.Show(string.Format(Application.Current.FindResource("SetupMsgSyncFolderExists").ToString(), DefineString.AppName), System.Windows.Application.Current.FindResource("SetupMBTLocationError").ToString(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

                        sAppSyncRootPath = string.Empty;
                    }
                    else
                    {
                        // A full sync is requested on the server before anything changes locally,
                        // so a failed request leaves the old location fully in use.
                        CloudSync_SyncAPI.RequestFullSyncResult requestFullSyncResult = CloudAccess.RequestFullSync(0);

                        if (!string.IsNullOrEmpty(requestFullSyncResult.ErrorMessage))
                        {
                            //issue in API call, show the error message to user
                            System.Windows.MessageBox.Show(this, Utils.Instance.ShowError(requestFullSyncResult.ErrorMessage, false), Application.Current.FindResource("SetupMBTLocationError").ToString(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                            return;
                        }
                        else
                        {
                            //inform the Windows Service that a full sync is required
                            Utils.FullSyncRequired = true;

                            txtSyncFolder.Text = sAppSyncRootPath;

                            // When no root is stored yet, only the text box is updated; the folder
                            // is created later by "Get Started". Otherwise the move takes effect
                            // immediately.
                            if (!string.IsNullOrEmpty(UtilsBase.msApplicationRootPath))
                            {
                                Directory.CreateDirectory(sAppSyncRootPath);

                                // The watcher is pointed at the new folder before the preference
                                // and in-memory path change, so changes made there are picked up.
                                Watcher.UpdateWatcherPath(sAppSyncRootPath);

                                DbHandler.Instance.UpsertPreferenceValue("SYNC_DIR_PATH", sAppSyncRootPath);
                                UtilsBase.msApplicationRootPath = sAppSyncRootPath;

                                Utils.SetSyncRootFolderIcon(sAppSyncRootPath);
                                Utils.SetQuickAccessLink();

                                System.Windows.MessageBox.Show(this, string.Format(Application.Current.FindResource("SetupMsgSyncFolderSuccess").ToString(), DefineString.AppName), Application.Current.FindResource("SetupMBTDefineSyncFolder").ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }
                }
                while (string.IsNullOrEmpty(sAppSyncRootPath));
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, DefineString.m00075, ex);
            }
        }

        #endregion UI Events
    }
}
