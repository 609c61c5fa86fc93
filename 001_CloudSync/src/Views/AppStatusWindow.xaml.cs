using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using CloudSyncBase;
using CloudSync.Helpers;

namespace CloudSync.Views
{
    /// <summary>
    /// Interaction logic for AppStatusWindow.xaml: the window the tray icon restores, with the
    /// sync status and pause/resume, the sync settings and the exceptions list.
    /// </summary>
    public partial class AppStatusWindow : Window
    {
        #region Enums

        /// <summary>
        /// The tabs in the order they stand in the tab control.
        /// </summary>
        public enum Tab
        {
            Settings, Exceptions
        }

        #endregion Enums

        #region Members

        private ExceptionItemModelView mobjExceptionItems = new ExceptionItemModelView();

        #endregion Members

        #region Properties

        public Tab SelectedTab
        {
            get { return (Tab)tabMain.SelectedIndex; }
            set
            {
                // Selecting the tab already selected raises no SelectionChanged; the tray's
                // Exceptions item still has the list read again.
                if (value == Tab.Exceptions && tabMain.SelectedIndex == (int)value)
                {
                    LoadExceptionItems();
                }
                tabMain.SelectedIndex = (int)value;
            }
        }

        #endregion Properties

        #region Constructor

        public AppStatusWindow()
        {
            try
            {
                InitializeComponent();

                Title = DefineString.AppName;

                tbAppVersion.Text = string.Format(Application.Current.FindResource("ASVersion").ToString(), Assembly.GetExecutingAssembly().GetName().Version);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Pauses a running sync or resumes a paused one, and shows the new state.
        /// </summary>
        public void ToggleSyncOnOff()
        {
            try
            {
                Utils.Instance.SyncPaused = !Utils.Instance.SyncPaused;

                ShowSyncStatus();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Internet down takes priority over paused, as in the tray's status line.
        /// </summary>
        private void ShowSyncStatus()
        {
            if (Utils.IsInternetDown)
            {
                tbSyncStatus.Text = Application.Current.FindResource("InternetDownTitle").ToString();
            }
            else if (Utils.Instance.SyncPaused)
            {
                tbSyncStatus.Text = Application.Current.FindResource("NMStatusPaused").ToString();
            }
            else
            {
                tbSyncStatus.Text = Application.Current.FindResource("AppDisplayName").ToString();
            }

            btnSyncPause.Content = Application.Current.FindResource(Utils.Instance.SyncPaused ? "NMResumeSyncing" : "NMPauseSyncing").ToString();
            txtSyncFolder.Text = UtilsBase.msApplicationRootPath;
        }

        /// <summary>
        /// Reads the exception items from the database into the list; Retry is offered once no
        /// earlier retry is waiting.
        /// </summary>
        private void LoadExceptionItems()
        {
            try
            {
                mobjExceptionItems.ExceptionList.Clear();

                foreach (DataRow drRow in DbHandler.Instance.GetAllExceptionItems().Rows)
                {
                    mobjExceptionItems.ExceptionList.Add(new ExceptionItemModel
                    {
                        ItemID = DbHandlerBase.EvalLong(drRow["ItemID"]),
                        Name = DbHandlerBase.EvalNull(drRow["Name"]),
                        FullPath = DbHandlerBase.EvalNull(drRow["FullPath"]),
                        ExceptionType = (Utils.ExceptionTypes)DbHandlerBase.EvalInt(drRow["ExceptionType"]),
                        ExceptionMessage = DbHandlerBase.EvalNull(drRow["ExceptionMessage"])
                    });
                }

                dgExceptions.ItemsSource = mobjExceptionItems.ExceptionList;
                dgExceptions.CommitEdit(DataGridEditingUnit.Row, true);
                dgExceptions.Items.Refresh();

                // While items sent for retry are still waiting for the sync, no new retry is sent.
                btnRetry.IsEnabled = !DbHandler.Instance.IsExceptionReprocessInProgress();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        #endregion Private Methods

        #region UI Events

        private void Window_Activated(object sender, EventArgs e)
        {
            ShowSyncStatus();
        }

        /// <summary>
        /// The window lives as long as the program (the tray icon shows it again), so closing it
        /// only hides it, except during the program's exit.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!Logger.mbAppShutdownInitiated)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void btnSyncPause_Click(object sender, RoutedEventArgs e)
        {
            ToggleSyncOnOff();
        }

        /// <summary>
        /// The list is read again each time the Exceptions tab is selected.
        /// </summary>
        private void tabMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from the data grid inside the tab.
            if (e.Source == tabMain && SelectedTab == Tab.Exceptions)
            {
                LoadExceptionItems();
            }
        }

        /// <summary>
        /// The sync folder is changed through the setup window, which is opened again over this
        /// one with the current location.
        /// </summary>
        private void btnSyncLocation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LaunchWindow objLaunchWindow = new LaunchWindow()
                {
                    Owner = this
                };

                objLaunchWindow.ShowDialog();

                ShowSyncStatus();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        private void btnSelectiveSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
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
        /// Checks every row, or unchecks them all when every row is already checked.
        /// </summary>
        private void btnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            bool bCheck = !mobjExceptionItems.AllItemsChecked;

            foreach (ExceptionItemModel objItem in mobjExceptionItems.ExceptionList)
            {
                objItem.IsRowChecked = bCheck;
            }

            dgExceptions.CommitEdit(DataGridEditingUnit.Row, true);
            dgExceptions.Items.Refresh();
        }

        /// <summary>
        /// Marks the checked items for reprocessing and starts a sync run to pick them up.
        /// </summary>
        private void btnRetry_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool bSubmitted = false;

                foreach (ExceptionItemModel objItem in mobjExceptionItems.ExceptionList)
                {
                    if (objItem.IsRowChecked)
                    {
                        DbHandler.Instance.SubmitReSyncRequest(objItem.ItemID, objItem.ExceptionType);
                        bSubmitted = true;
                    }
                }

                if (bSubmitted)
                {
                    Utils.Instance.Start_Sync();
                }

                LoadExceptionItems();
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        #endregion UI Events
    }
}
