/*
 * Puts the application's icon in the Windows tray and builds its right-click menu, through one
 * lazily created instance reached via Instance. Menu clicks and left-clicks bring the status
 * window forward, toggle syncing, open the sync folder or shut the application down. Other code
 * calls the public methods to show balloon tips, which can also be logged, and to keep the
 * pause/resume and status menu entries in step with sync state. The tray icon is held in a static
 * field, so Close must run before another Instance can rebuild a fresh icon and menu.
 */
using CloudSync.Views;
using CloudSyncBase;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;

namespace CloudSync.Helpers
{
    public class NotifyIcon
    {
        #region Enums ///////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Members are declared in the same order as WinForms ToolTipIcon (None, Info, Warning,
        /// Error), so ShowBalloonTip can cast one to the other directly.
        /// </summary>
        public enum BalloonIcon
        {
            None, Info, Warning, Error
        }

        #endregion Enums

        #region Fields //////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Built on the first read of Instance and cleared by Close, which makes the next read
        /// build a new icon and menu.
        /// </summary>
        private static NotifyIcon mobjNotifyInstance;
        private static System.Windows.Forms.NotifyIcon nIcon;
        /// <summary>
        /// Balloon display time in milliseconds, passed straight to the WinForms ShowBalloonTip
        /// call.
        /// </summary>
        private const int ToolTipTimeOut = 1000;

        /// <summary>
        /// Items in this menu are later looked up by their Name strings ("mnuStatus",
        /// "mnuSyncPause"), so those names must stay as set in InitializeNotifyContextMenu.
        /// </summary>
        private ContextMenuStrip objNotifyMenu;

        #endregion Fields

        #region Properties //////////////////////////////////////////////////////////////////////////////

        public static NotifyIcon Instance
        {
            get
            {
                if (mobjNotifyInstance == null)
                {
                    mobjNotifyInstance = new NotifyIcon();
                }
                return mobjNotifyInstance;
            }
        }

        #endregion Properties

        #region Constructor /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// The menu is built before the icon so it exists when it is attached as the
        /// ContextMenuStrip. If anything throws, it is logged as Fatal and the half-built instance
        /// is still stored and returned by Instance.
        /// </summary>
        private NotifyIcon()
        {
            try
            {
                InitializeNotifyContextMenu();

                nIcon = new System.Windows.Forms.NotifyIcon
                {
                    Icon = new Icon(System.Windows.Application.GetResourceStream(new Uri("/" + Assembly.GetEntryAssembly().GetName().Name + ";component/Resources/CustImages/favicon.ico", UriKind.Relative)).Stream),
                    Text = DefineString.AppName + Environment.NewLine + Assembly.GetExecutingAssembly().GetName().Version,
                };
                nIcon.MouseClick += nIcon_MouseClick;
                nIcon.ContextMenuStrip = objNotifyMenu;
                nIcon.Visible = true;
            }
            catch (System.Threading.ThreadAbortException) { /* DO NOTHING */}
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, DefineString.m00089, ex);
            }
        }

        #endregion Constructor

        #region Private Methods /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// A right-click returns at once because the context menu handles it. Any other click
        /// restores the main window, but only when it is an AppStatusWindow and no loading screen
        /// is active.
        /// </summary>
        private void nIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Right) return;
                if (System.Windows.Application.Current.MainWindow.GetType() != typeof(AppStatusWindow)) return;
                if (Utils.Instance.IsLoadingScreenActive()) return;

                System.Windows.Application.Current.MainWindow.Show();
                System.Windows.Application.Current.MainWindow.WindowState = WindowState.Normal;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        #endregion Private Methods

        #region Public Methods //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// An empty or null text shows nothing and logs nothing. When bLogMsg is set, the severity
        /// follows the icon: Error logs as Fatal, Info as Information, Warning as Warning, and None
        /// is never logged. The exception e is passed along to the logger only.
        /// </summary>
        public void ShowBalloonTip(string sTipText, BalloonIcon icon, Exception e, bool bLogMsg, string sCallingMethodName)
        {
            try
            {
                if (String.IsNullOrEmpty(sTipText)) return;

                nIcon.ShowBalloonTip(ToolTipTimeOut, DefineString.AppName, sTipText, (ToolTipIcon)icon);

                if (bLogMsg)
                {
                    switch (icon)
                    {
                        case BalloonIcon.Error: { Logger.Log(LoggingLevel.Fatal, sCallingMethodName, sTipText, e); break; }
                        case BalloonIcon.Info: { Logger.Log(LoggingLevel.Information, sCallingMethodName, sTipText, e); break; }
                        case BalloonIcon.Warning: { Logger.Log(LoggingLevel.Warning, sCallingMethodName, sTipText, e); break; }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, String.Format(DefineString.m00092, sTipText), ex);
            }
        }

        /// <summary>
        /// Update the notification tray menu to reflect Sync On/Off State
        /// </summary>
        public void Notify_SyncChanged()
        {
            try
            {
                // Find returns an array, and indexing [0] throws if the item is missing; the catch
                // below logs that case.
                var mnuSyncStatus = objNotifyMenu.Items.Find("mnuSyncPause", false)[0];
                // The item starts disabled with the "resume" text, so the first call made while
                // syncing is not paused is what enables it. The paused branch leaves Enabled as it
                // is.
                if (Utils.Instance.SyncPaused)
                {
                    mnuSyncStatus.Text = System.Windows.Application.Current.FindResource("NMResumeSyncing").ToString();
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Syncing, Utils.SyncStatus.Paused, Utils.FileSystemObjectType.Directory, string.Empty);
                }
                else
                {
                    mnuSyncStatus.Text = System.Windows.Application.Current.FindResource("NMPauseSyncing").ToString();
                    mnuSyncStatus.Enabled = true;
                    Utils.Notify_SyncStatusChange(Utils.StatusChangedBy.Syncing, Utils.SyncStatus.Synced, Utils.FileSystemObjectType.Directory, string.Empty);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Counterpart to the enabling in Notify_SyncChanged; it greys out the pause/resume item
        /// until that method runs again with syncing not paused.
        /// </summary>
        public void DisableSyncPauseMenu()
        {
            try
            {
                this.objNotifyMenu.Items.Find("mnuSyncPause", false)[0].Enabled = false;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        public void UpdateStatusMenuText(string sStatusTitle)
        {
            try
            {
                var item = objNotifyMenu.Items.Find("mnuStatus", false)[0];

                // The checks run in priority order: a down connection overrides paused, and paused
                // overrides the caller's title. For example, a "Syncing" title becomes the
                // InternetDownTitle text if the internet is down, even while paused.
                if (Utils.IsInternetDown)
                {
                    sStatusTitle = System.Windows.Application.Current.FindResource("InternetDownTitle").ToString();
                }
                else if (Utils.Instance.SyncPaused)
                {
                    sStatusTitle = System.Windows.Application.Current.FindResource("NMStatusPaused").ToString();
                }

                item.Text = sStatusTitle;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Hides the icon before disposing it and clears both statics, so the next read of Instance
        /// builds a new icon and menu. Does nothing if no instance exists.
        /// </summary>
        public static void Close()
        {
            if (mobjNotifyInstance != null)
            {
                nIcon.Visible = false;
                nIcon.Icon = null;
                nIcon.Dispose();
                nIcon = null;

                mobjNotifyInstance = null;
            }
        }

        #endregion Public Methods

        #region Context Menu methods ////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Final menu order: status, separator, pause/resume, open folder, separator, preferences,
        /// exceptions, help, separator, exit. Only ThreadAbortException is caught here; other
        /// failures propagate to the constructor's catch.
        /// </summary>
        private void InitializeNotifyContextMenu()
        {
            try
            {
                objNotifyMenu = new ContextMenuStrip();
                this.objNotifyMenu.ShowImageMargin = false;

                // The status item is disabled so it acts as a label; UpdateStatusMenuText later
                // replaces its text.
                var item = new System.Windows.Forms.ToolStripMenuItem()
                {
                    Name = "mnuStatus",
                    Enabled = false,
                    Text = System.Windows.Application.Current.FindResource("AppDisplayName").ToString()
                };
                this.objNotifyMenu.Items.Add(item);
                this.objNotifyMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());

                // Starts disabled with the "resume" text until Notify_SyncChanged or
                // DisableSyncPauseMenu sets its real state.
                item = new System.Windows.Forms.ToolStripMenuItem()
                {
                    Name = "mnuSyncPause",
                    Text = System.Windows.Application.Current.FindResource("NMResumeSyncing").ToString(),
                    Enabled = false
                };
                item.Click += mnuSyncPause_Click;
                this.objNotifyMenu.Items.Add(item);

                item = new System.Windows.Forms.ToolStripMenuItem()
                {
                    Name = "mnuOpenFolder",
                    Text = string.Format(System.Windows.Application.Current.FindResource("NMOpenSyncFolder").ToString(), DefineString.AppName)
                };
                item.Click += mnuOpenFolder_Click;
                this.objNotifyMenu.Items.Add(item);
                this.objNotifyMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());

                item = new System.Windows.Forms.ToolStripMenuItem()
                {
                    Name = "mnuPreferences",
                    Text = System.Windows.Application.Current.FindResource("NMPreferences").ToString()
                };
                item.Click += mnuPreferences_Click;
                this.objNotifyMenu.Items.Add(item);

                item = new System.Windows.Forms.ToolStripMenuItem()
                {
                    Name = "mnuExceptions",
                    Text = System.Windows.Application.Current.FindResource("NMExceptions").ToString()
                };
                item.Click += mnuExceptions_Click;
                this.objNotifyMenu.Items.Add(item);

                item = new System.Windows.Forms.ToolStripMenuItem()
                {
                    Name = "mnuHelp",
                    Text = System.Windows.Application.Current.FindResource("NMHelp").ToString(),
                };
                item.Click += mnuHelp_Click;
                this.objNotifyMenu.Items.Add(item);
                this.objNotifyMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());

                item = new System.Windows.Forms.ToolStripMenuItem()
                {
                    Name = "mnuExit",
                    Text = string.Format(System.Windows.Application.Current.FindResource("NMExit").ToString(), DefineString.AppName)
                };
                item.Click += mnuExit_Click;
                this.objNotifyMenu.Items.Add(item);
            }
            catch (System.Threading.ThreadAbortException) { /* DO NOTHING */}
        }

        /// <summary>
        /// When the status window is the main window, it performs the toggle itself. Otherwise only
        /// the flag is flipped, and the menu text stays as it is until Notify_SyncChanged runs.
        /// </summary>
        private void mnuSyncPause_Click(object sender, EventArgs e)
        {
            try
            {
                if (System.Windows.Application.Current.MainWindow.GetType() == typeof(AppStatusWindow))
                {
                    ((AppStatusWindow)System.Windows.Application.Current.MainWindow).ToggleSyncOnOff();
                }
                else
                {
                    Utils.Instance.SyncPaused = !Utils.Instance.SyncPaused;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        private void mnuOpenFolder_Click(object sender, EventArgs e)
        {
            try
            {
                UtilsBase.OpenFolder(UtilsBase.msApplicationRootPath);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        private void mnuPreferences_Click(object sender, EventArgs e)
        {
            try
            {
                if (System.Windows.Application.Current.MainWindow.GetType() != typeof(AppStatusWindow)) return;

                var win = (AppStatusWindow)System.Windows.Application.Current.MainWindow;

                win.SelectedTab = AppStatusWindow.Tab.Settings;
                win.Show();
                win.WindowState = WindowState.Normal;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        private void mnuExceptions_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing while the internet is down, even if the status window is present.
                if (Utils.IsInternetDown) return;
                if (System.Windows.Application.Current.MainWindow.GetType() != typeof(AppStatusWindow)) return;

                var win = (AppStatusWindow)System.Windows.Application.Current.MainWindow;

                win.SelectedTab = AppStatusWindow.Tab.Exceptions;
                win.Show();
                win.WindowState = WindowState.Normal;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one has no try/catch, so an exception from
        /// OpenSupportUrl is not logged here.
        /// </summary>
        private void mnuHelp_Click(object sender, EventArgs e)
        {
            Utils.OpenSupportUrl();
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            try
            {
                // A Yes/No confirmation appears only when a full sync is still required and the
                // main window is the status window; answering No cancels the exit. In every other
                // case, shutdown goes ahead without asking.
                if (Utils.FullSyncRequired &&
                    System.Windows.Application.Current.MainWindow.GetType() == typeof(AppStatusWindow) &&
                    System.Windows.MessageBox.Show(string.Format(System.Windows.Application.Current.FindResource("NMMsgBeforeClosing").ToString(), DefineString.AppName, Environment.NewLine), System.Windows.Application.Current.FindResource("NMMsgCaption").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.No)
                {
                    return;
                }

                // The running average processing time is saved under a fixed preference key before
                // shutdown, so it is available again on the next start.
                DbHandler.Instance.UpsertPreferenceValue("AVG_PROCESSING_TIME_IN_SECONDS", Utils.mdbAvgProcessingTimeInSeconds.ToString());

                // The shutdown flag is set on the logger before Shutdown(0) is called.
                Logger.mbAppShutdownInitiated = true;

                System.Windows.Application.Current.Shutdown(0);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        #endregion Context Menu methods
    }
}
