/*
 * Drives the sign-in window: a credential login with client ID, username and password, and a
 * single sign-on path that starts from an email address. The credential path checks its inputs on
 * the UI thread and then runs the network login in one BackgroundWorker. The other paths run their
 * network call on the UI thread, either directly or in the embedded browser's page-load handler.
 * All successful paths end in bg_ProcessLoginResults, which takes a four-item string array (token,
 * client ID, username, encrypted password). That worker compares the IDs with the stored
 * preferences, may clear the previous user's data, saves the new IDs and hands off to
 * Utils.Login_Success on the UI thread. The Utils statics msToken, msClientID, msUserName and
 * bSSOUser are shared state that these handlers set and read.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Text.RegularExpressions;
using CloudSyncBase;
using CloudSync.FenmeBex;
using CloudSync.Helpers;

namespace CloudSync
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Write-only property that forwards the text to errorControl.Message. Assigning
        /// string.Empty is how the handlers clear a previous error before starting a new attempt.
        /// </summary>
        public string ErrorMessage { set { errorControl.Message = value; } }
        /// <summary>
        /// Holds the SSO type name returned by GetSSOLoginURL. It is compared as a string against
        /// Utils.SSOType values converted with ToString(), first in SSOAuthentication and then in
        /// webBrowser_LoadCompleted, so it carries the type from the first call to the later
        /// page-load events.
        /// </summary>
        public string SSOType { get; set; }

        /// <summary>
        /// Constructor for LoginWindow
        /// </summary>
        public LoginWindow()
        {
            // Any failure during setup is logged and swallowed, so the window is still created
            // with whatever initialisation had finished before the exception.
            try
            {
                // Call base class constructor which result in calling InitializeComponent method
                InitializeComponent();

                // Set window title
                Title = string.Format("{0} {1}", DefineString.AppName, Application.Current.FindResource("LoginTitle"));

                // Disable maximize button of this window since we don't want to show settings form option for now
                ResizeMode = ResizeMode.CanMinimize;

                // Show SyncAgent version
                tbAppVersion.Text = string.Format(Application.Current.FindResource("ASVersion").ToString(), Assembly.GetExecutingAssembly().GetName().Version);

                // Read values of last used ClientID and Username from SQlite DB and pre-populate corresponding controls
                txtClientID.Text = DbHandler.Instance.GetPreferenceValue("CLIENT_ID");
                // Both fields are pre-filled from stored preferences; bg_ProcessLoginResults
                // writes these same CLIENT_ID and USER_NAME keys after a successful login.
                txtUsername.Text = DbHandler.Instance.GetPreferenceValue("USER_NAME");

                // Hide error label
                errorControl.Visibility = Visibility.Hidden;
                // The error control starts hidden with white text; later messages reach it only
                // through the ErrorMessage setter.
                errorControl.Foreground = Brushes.White;

                // Focus on empty text/passwordbox control
                if (string.IsNullOrEmpty(txtClientID.Text))
                {
                    // Focus goes to the first empty field in form order; for example, with a
                    // stored client ID but no stored username, the username box gets focus.
                    txtClientID.Focus();
                }
                else if (string.IsNullOrEmpty(txtUsername.Text))
                {
                    txtUsername.Focus();
                }
                else if (string.IsNullOrEmpty(txtPassword.Password))
                {
                    txtPassword.Focus();
                }
            }
            catch (Exception ex)
            {
                // Only logged here; no message is shown to the user for constructor failures.
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }

        }

        /// <summary>
        /// Event triggers when user click on Sign In button
        /// </summary>
        /// <param name="sender">Parameter of type object representing object on which event is occurs</param>
        /// <param name="e">Parameter of type RoutedEventArgs providing information about event.</param>
        private void btnSignIn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears any message left over from a previous attempt before choosing a path.
                ErrorMessage = string.Empty;
                // A visible email (SSO) or LDAP panel means the user is in a single sign-on flow,
                // so the same button routes to SSOAuthentication. For LDAP that method is reached
                // twice: the first click reveals the LDAP panel and the second click authenticates
                // with its fields.
                if (pnlSSO.Visibility == Visibility.Visible || pnlLDAP.Visibility == Visibility.Visible)
                {
                    SSOAuthentication();
                }
                else
                {
                    // Raw text is read here; validation below runs in order (client ID present,
                    // numeric, not 0 or 50, username present, password present) and stops at the
                    // first failure.
                    string sClientID = txtClientID.Text;
                    string sUsername = txtUsername.Text;

                    // Validate ClientID here
                    if (string.IsNullOrEmpty(sClientID))
                    {
                        ErrorMessage = Application.Current.FindResource("LoginErrClientID").ToString();
                        txtClientID.Focus();
                        return;
                    }
                    
                    // Validate Numeric ClientID
                    int iClientId = -1;
                    // int.TryParse with default styles accepts values such as "0042" (giving 42)
                    // or "-5", and rejects "12a", which shows the format message.
                    if (!int.TryParse(sClientID, out iClientId))
                    {
                        ErrorMessage = Application.Current.FindResource("LoginErrClientIDFormat").ToString();
                        return;
                    }
                    // Validate ClientID 0 or 50
                    if (iClientId == 0 || iClientId == 50)
                    {
                        // The fixed message is shown for the two client ID values 0 and 50, and
                        // focus returns to the client ID box.
                        ErrorMessage = "e1375:Sync app is not available for Personal accounts. If you wish to use the Sync app, please upgrade to a Professional or Enterprise account.";
                        txtClientID.Focus();
                        return;
                    }
                    // Validate Username here
                    if (string.IsNullOrEmpty(sUsername))
                    {
                        ErrorMessage = Application.Current.FindResource("LoginErrUsername").ToString();
                        txtUsername.Focus();
                        return;
                    }

                    // Check Password here
                    if (string.IsNullOrEmpty(txtPassword.Password))
                    {
                        ErrorMessage = Application.Current.FindResource("LoginErrPassword").ToString();
                        txtPassword.Focus();
                        return;
                    }

                    // Initialize ProgressIndicator
                    Utils.Instance.LoadLoadingScreen(this, Title, Application.Current.FindResource("PleaseWait").ToString(), Application.Current.FindResource("LoginSigningYou").ToString());

                    // Reset some flags and registry values if use SSO before on this machine.
                    if (Utils.bSSOUser)
                    {
                        // Clearing bSSOUser matters later: bg_ProcessLoginResults only writes the
                        // encrypted password to the registry when this flag is false.
                        Utils.bSSOUser = false;
                        Utils.msMappingID = string.Empty;
                        RegistryHelper.Instance.DeleteRegistry(DefineString.RegKeyMappingID);
                    }
                    // We will do login work in background worker and then come back to result thread when its done.
                    BackgroundWorker bg = new BackgroundWorker();
                    // bg_LoginUser runs on a worker thread and bg_LoginUserCompleted runs when it
                    // finishes; the completed handler reads e.Result, which the worker sets on
                    // both its success and failure paths.
                    bg.DoWork += new DoWorkEventHandler(bg_LoginUser);
                    bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bg_LoginUserCompleted);
                    // The field values are copied into an array on the UI thread because the
                    // worker receives only this argument and must not read the controls itself.
                    string[] arrParm = { txtClientID.Text, txtUsername.Text, txtPassword.Password };
                    bg.RunWorkerAsync(arrParm);
                }
            }
            catch (Exception ex)
            {
                // If anything above throws, the user sees the generic error and the loading screen
                // (if it was opened) is closed.
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00010, ex.Message), ex);
                ErrorMessage = Application.Current.FindResource("GenericError").ToString();
                Show();
                Utils.Instance.CloseLoadingScreen();
            }

        }

        /// <summary>
        /// Back ground worker method to login user
        /// </summary>
        /// <param name="sender">Parameter of type object representing object on which event is triggger</param>
        /// <param name="e">Parameter of type DoWorkEventArgs representing raise when call to RunWorkerAsync.</param>
        private void bg_LoginUser(object sender, DoWorkEventArgs e)
        {
            // Created before the try so the catch block can fill ErrorMessage on the same object
            // and still return it through e.Result.
            CloudSync_SyncAPI.LoginResult _login = new CloudSync_SyncAPI.LoginResult();
            try
            {
                // Array order matches the one built in btnSignIn_Click: client ID, username,
                // password.
                string[] arrParams = (string[])e.Argument;

                string sClientID = arrParams[0];
                string sUserName = arrParams[1];
                string sPassword = arrParams[2];

                // The client ID string is passed through DbHandlerBase.EvalLong before the call;
                // the returned LoginResult carries either an ErrorMessage or the token and
                // encrypted password used later.
                _login = CloudAccess.LoginUser(sUserName, sPassword, DbHandlerBase.EvalLong(sClientID), false);

                e.Result = _login;
            }
            catch (Exception ex)
            {
                // Exceptions whose message mentions a type initializer are reported with the fixed
                // code "es005"; all other exceptions get the generic error resource text.
                if (ex.Message.IndexOf("The type initializer", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    _login.ErrorMessage = "es005"; // Invalid operation
                }
                else
                {
                    _login.ErrorMessage = Application.Current.FindResource("GenericError").ToString();
                }
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00010, ex.Message), ex);
                // Failures are returned as data rather than rethrown, so bg_LoginUserCompleted
                // sees them as a non-empty ErrorMessage instead of through e.Error.
                e.Result = _login;
            }
        }

        /// <summary>
        /// This event called after login progress is completed.
        /// </summary>
        /// <param name="sender">Parameter of type object representing object on which event is triggrtd</param>
        /// <param name="e">Parameter of type RunWorkerCompletedEventArgs representing Raise when the background operation has been completed, has been canceled, or has raised an exception.</param>
        private void bg_LoginUserCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Runs on the UI thread, so it can update controls directly.
                CloudSync_SyncAPI.LoginResult _login = (CloudSync_SyncAPI.LoginResult)e.Result;

                // A non-empty ErrorMessage is the only failure signal checked here; an empty one
                // is treated as success.
                if (!string.IsNullOrEmpty(_login.ErrorMessage))
                {
                    // if its no internet is down error then set user frindy message
                    if (Utils.IsInternetDownError(_login.ErrorMessage))
                    {
                        // Errors that Utils.IsInternetDownError recognises are replaced by a
                        // connectivity message; other errors pass through
                        // Utils.Instance.ShowError, and its return value becomes the shown text.
                        ErrorMessage = Application.Current.FindResource("LoginInternetIsDown").ToString();
                    }
                    else
                    {
                        // log message if its already not logged
                        ErrorMessage = Utils.Instance.ShowError(_login.ErrorMessage, false);
                    }
                    // Restores this window and removes the loading screen so the user can retry.
                    Show();
                    Utils.Instance.CloseLoadingScreen();
                    return;
                }
                else
                {  // Background worker for process login  results
                    // No RunWorkerCompleted handler is attached; bg_ProcessLoginResults marshals
                    // its own UI updates through the dispatcher, and the loading screen stays up
                    // until it closes it or login succeeds.
                    BackgroundWorker bg = new BackgroundWorker();
                    bg.DoWork += new DoWorkEventHandler(bg_ProcessLoginResults);
                    // Same four-item layout (token, client ID, username, encrypted password) that
                    // the SSO paths build; client ID and username are taken again from the text
                    // boxes, not from the server result.
                    string[] arrParm = { _login.Token, txtClientID.Text, txtUsername.Text, _login.ClientEncryptedPassword };
                    bg.RunWorkerAsync(arrParm);
                }

            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00010, ex.Message), ex);
                ErrorMessage = Application.Current.FindResource("GenericError").ToString();
                Show();
                Utils.Instance.CloseLoadingScreen();
            }
        }

        /// <summary>
        /// This event called after login progress is completed.
        /// </summary>
        /// <param name="sender">Parameter of type object representing object on which event is triggrtd</param>
        /// <param name="e">Parameter of type DoWorkEventArgs representing raise when call to RunWorkerAsync.</param>
        private void bg_ProcessLoginResults(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on a worker thread, so all control and message-box work below goes through
                // Application.Current.Dispatcher.Invoke.
                string[] arrParams = (string[])e.Argument;

                // The token is stored globally before the account check; the ResetCommonVariables
                // call further down runs after it.
                Utils.msToken = arrParams[0];
                string sClientID = string.Empty;
                string sUserName = string.Empty;

                // Invoke is synchronous, so sClientID and sUserName are assigned before the
                // preference comparison that follows.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                    delegate ()
                    {
                        sClientID = arrParams[1];
                        sUserName = arrParams[2];
                    }));

                // The previous IDs must be read before the upserts below overwrite them, because
                // the comparison and ClearPreviousUserData both need the old values.
                string sOldClientID = DbHandler.Instance.GetPreferenceValue("CLIENT_ID");
                string sOldUserName = DbHandler.Instance.GetPreferenceValue("USER_NAME");

                // A change is detected only when a stored value exists and differs; the client ID
                // is compared exactly and the username without case. For example, stored
                // "12"/"Amy" and new "12"/"amy" match, so no prompt appears. On a first login both
                // stored values are empty and the block is skipped.
                if ((!string.IsNullOrEmpty(sOldClientID) && sOldClientID != sClientID) || (!string.IsNullOrEmpty(sOldUserName) && string.Compare(sOldUserName, sUserName, true) != 0))
                {
                    // The resource format gets a newline as {0}, the old account as "client:user"
                    // in {1} and the new one in {2}, for example "12:amy".
                    string message = string.Format(Application.Current.FindResource("LoginMsgNewUser").ToString(), 
                        Environment.NewLine, string.Format("{0}:{1}", sOldClientID, sOldUserName), string.Format("{0}:{1}", sClientID, sUserName));

                    // Ask user if he/she really want to merge new user data in existing DB or not?
                    bool bProceed = true;
                    // The question is asked on the UI thread; because Invoke blocks until the
                    // delegate returns, bProceed is final when it is checked below.
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                        delegate ()
                        {
                            // The message box is owned by the loading window. Answering No
                            // restores the login window and ends the worker without saving
                            // anything.
                            if (MessageBox.Show(Utils.Instance.LoadingWindow, message,
                                Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            {
                                errorControl.Visibility = Visibility.Hidden;
                                Show();
                                Utils.Instance.CloseLoadingScreen();
                                bProceed = false;
                            }
                        }));

                    if (!bProceed)
                    {
                        return;
                    }

                    // Both strings are filled through ref by ClearPreviousUserData: sError on
                    // failure and sDirectory when a new sync directory was created.
                    string sError = string.Empty;
                    string sDirectory = string.Empty;

                    // Clear database
                    if (!Utils.Instance.ClearPreviousUserData(sOldClientID, sOldUserName, false, ref sDirectory, ref sError))
                    {
                        // On failure the error is shown and the login form is re-shown. sError is
                        // replaced with the return value of ShowError inside this synchronous
                        // Invoke.
                        Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                            delegate ()
                            {
                                sError = Utils.Instance.ShowError(sError, false);
                                ErrorMessage = sError;
                                Show();
                                Utils.Instance.CloseLoadingScreen();
                                pnlLoginInfo.Visibility = Visibility.Visible; // Show login form
                            }));

                        // The worker stops only if ShowError returned a non-empty message; if it
                        // returned an empty one, login continues despite the failed clear.
                        if (!string.IsNullOrEmpty(sError))
                        {
                            return;
                        }
                    }

                    // Show message stating new directory has been created since existing directory either delete or used by other accounts
                    if (!string.IsNullOrEmpty(sDirectory))
                    {
                        // The message lists the directory path returned in sDirectory, shown after
                        // a newline.
                        message = string.Format(Application.Current.FindResource("LoginMsgNewDirCreated").ToString(),
                            Environment.NewLine, sDirectory);
                        Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                            delegate ()
                            {
                                MessageBox.Show(Utils.Instance.LoadingWindow, message,
                                Title, MessageBoxButton.OK, MessageBoxImage.Information);
                            }));
                    }

                    // It's new ClientID, make sure to do a full file sync.
                    Utils.FullSyncRequired = true;
                }


                // Save new ClientID and UserName
                DbHandler.Instance.UpsertPreferenceValue("CLIENT_ID", sClientID);
                // These saved values are what the constructor pre-fills next time and what the
                // account-change check compares against.
                DbHandler.Instance.UpsertPreferenceValue("USER_NAME", sUserName);

                // Write encrypted password
                if (!Utils.bSSOUser)
                {
                    // Only credential logins store the password blob; the SSO paths set
                    // Utils.bSSOUser to true before starting this worker, so they skip the write.
                    RegistryHelper.Instance.WriteIntoRegistry(DefineString.RegKeyPassword, Utils.EncryptPassword(arrParams[3]), Microsoft.Win32.RegistryValueKind.Binary);
                }

                // Clear token so that it will be created while checking for service status
                Utils.ResetCommonVariables();

                // Login SUCCESS
                Utils.msClientID = sClientID;
                // The global client ID and username are set after the reset call and before
                // Login_Success, which runs on the UI thread.
                Utils.msUserName = sUserName;
                // Trace entry recording the signed-in client ID and username.
                Logger.Log(LoggingLevel.Trace, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00005, Utils.msClientID, Utils.msUserName));

                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                    delegate ()
                    {
                        Utils.Login_Success();
                    }));
            }
            catch (Exception ex)
            {
                // Any exception in the steps above is logged and turned into the generic message;
                // the UI updates are marshalled because this handler is not on the UI thread.
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00010, ex.Message), ex);
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                    delegate ()
                    {
                        ErrorMessage = Application.Current.FindResource("GenericError").ToString();
                        Show();
                        Utils.Instance.CloseLoadingScreen();
                    }));
            }
        }

        /// <summary>
        /// Event triggers when user click on cancel button from webbrowser.
        /// </summary>
        /// <param name="sender">Parameter of type object representing object on which event is occurs</param>
        /// <param name="e">Parameter of type RoutedEventArgs providing information about event.</param>
        private void btnCancelWeb_Click(object sender, RoutedEventArgs e)
        {
            // Leaves the browser flow and restores the credential form and the SSO button, which
            // the GoogleAuth path may have hidden.
            pnlWebBrowser.Visibility = Visibility.Hidden;
            pnlLoginInfo.Visibility = Visibility.Visible;
            btnSSO.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// This event triggers when user click on Use SSO button.
        /// </summary>
        /// <param name="sender">Parameter of type object representing object on which event is triggrtd</param>
        /// <param name="e">Parameter of type RoutedEventArgs representing Occurs when a routed event is executed.</param>
        private void btnSSO_Click(object sender, RoutedEventArgs e)
        {
            // Switches to the email panel; with pnlSSO visible, the next Sign In click goes to
            // SSOAuthentication.
            pnlLoginInfo.Visibility = Visibility.Hidden;
            pnlSSO.Visibility = Visibility.Visible;
            txtEmailAddress.Focus();
            ErrorMessage = string.Empty;
        }

        /// <summary>
        /// Event triggers when user click on cancel button from login form.
        /// </summary>
        /// <param name="sender">Parameter of type object representing object on which event is occurs</param>
        /// <param name="e">Parameter of type RoutedEventArgs providing information about event.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Returns from the email panel to the credential form; btnSignIn_Click then uses the
            // credential path again.
            pnlLoginInfo.Visibility = Visibility.Visible;
            pnlSSO.Visibility = Visibility.Hidden;
            ErrorMessage = string.Empty;
        }

        /// <summary>
        /// Event triggers when user click on cancel button from login form.
        /// </summary>
        /// <param name="sender">Parameter of type object representing object on which event is occurs</param>
        /// <param name="e">Parameter of type RoutedEventArgs providing information about event.</param>
        private void btnCancelLDAP_Click(object sender, RoutedEventArgs e)
        {
            // Hiding the LDAP panel also stops the Sign In button from routing to
            // SSOAuthentication, unless the email panel is still visible.
            pnlLoginInfo.Visibility = Visibility.Visible;
            pnlLDAP.Visibility = Visibility.Hidden;
            ErrorMessage = string.Empty;
        }

        /// <summary>
        /// Method to check if given email id is valid.
        /// </summary>
        /// <param name="sEmailID">Parameter of type string representing email id.</param>
        /// <returns>Returns true if its valid email id</returns>
        private bool isValidEmailAddress(string sEmailID)
        {
            string pattern = @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";

            if (Regex.IsMatch(sEmailID, pattern))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Method to SSO Authentication
        /// </summary>
        private void SSOAuthentication()
        {
            // Runs synchronously on the UI thread, including the network calls, and handles two
            // phases: resolving the email to an SSO type and login URL, then either authenticating
            // LDAP directly or starting browser navigation.
            try
            {
                string sEmailID = txtEmailAddress.Text;

                // Validate Email ID here
                if (string.IsNullOrEmpty(sEmailID))
                {
                    ErrorMessage = Application.Current.FindResource("LoginErrEmailID").ToString();
                    txtEmailAddress.Focus();
                    return;
                }

                // Validate Email format here
                if (!isValidEmailAddress(sEmailID))
                {
                    ErrorMessage = Application.Current.FindResource("LoginErrEmailIDFormat").ToString();
                    txtEmailAddress.Select(0, txtEmailAddress.Text.Length);
                    txtEmailAddress.Focus();
                    return;
                }

                // Initialize Progress Indicator
                Utils.Instance.LoadLoadingScreen(this, Title, Application.Current.FindResource("PleaseWait").ToString(), Application.Current.FindResource("LoginSigningYou").ToString());

                // The object created here is replaced by the GetSSOLoginURL result on the next
                // line.
                CloudSync_SyncAPI.SSOLoginURLResult _loginResult = new CloudSync_SyncAPI.SSOLoginURLResult();

                _loginResult = CloudAccess.GetSSOLoginURL(txtEmailAddress.Text);
                // A lookup error restores the window and shows the server's message as-is, leaving
                // the email panel visible.
                if (!string.IsNullOrEmpty(_loginResult.ErrorMessage))
                {
                    Show();
                    Utils.Instance.CloseLoadingScreen();
                    ErrorMessage = _loginResult.ErrorMessage;
                    return;
                }

                // Stored for webBrowser_LoadCompleted, which decides how to read each loaded page
                // from this value.
                SSOType = _loginResult.SSOType;

                // Client ID and username come from the SSO lookup, not the text boxes; the later
                // four-item arrays pass these globals.
                Utils.msClientID = _loginResult.ClientID;
                Utils.msUserName = _loginResult.UserName;
                // The email panel is hidden before branching; the error branches in this method
                // and in webBrowser_LoadCompleted make it visible again.
                pnlSSO.Visibility = Visibility.Hidden;
                if (SSOType == Utils.SSOType.LDAP.ToString())
                {
                    // First LDAP phase: when the LDAP panel is in the Hidden state it is only
                    // revealed for credentials. Because it is then visible, the next Sign In click
                    // comes back here and takes the else branch.
                    if (pnlLDAP.Visibility == Visibility.Hidden)
                    {
                        Show();
                        Utils.Instance.CloseLoadingScreen();
                        pnlLDAP.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // Second LDAP phase: there is no SAML artifact, so an empty string is
                        // passed along with the LDAP username and password fields.
                        CloudSync_SyncAPI.LoginResult loginResult = CloudAccess.SSOAuthentication(txtEmailAddress.Text, string.Empty, Utils.SSOType.LDAP, txtLDUsername.Text, txtLDPassword.Password);
                        if (!string.IsNullOrEmpty(loginResult.ErrorMessage))
                        {
                            Show();
                            Utils.Instance.CloseLoadingScreen();
                            ErrorMessage = loginResult.ErrorMessage;
                            return;
                        }
                        Utils.msToken = loginResult.Token;
                        // Marks the session as SSO so bg_ProcessLoginResults skips the registry
                        // password write.
                        Utils.bSSOUser = true;
                        pnlLDAP.Visibility = Visibility.Hidden;

                        // Background worker for process login  results
                        BackgroundWorker bg = new BackgroundWorker();
                        bg.DoWork += new DoWorkEventHandler(bg_ProcessLoginResults);
                        string[] arrParm = { loginResult.Token, Utils.msClientID, Utils.msUserName, loginResult.ClientEncryptedPassword };
                        bg.RunWorkerAsync(arrParm);
                    }
                }
                else
                {
                    // Types other than ADFS show the browser panel at once; ADFS navigates with
                    // the panel hidden, and webBrowser_LoadCompleted decides what to show.
                    if (_loginResult.SSOType != Utils.SSOType.ADFS.ToString())
                    {
                        pnlWebBrowser.Visibility = Visibility.Visible;
                    }
                    // Navigation is asynchronous; the loading screen stays up and the result is
                    // handled in webBrowser_LoadCompleted for each page that finishes loading.
                    webBrowser.Navigate(_loginResult.LoginURL);
                    Logger.Log(LoggingLevel.Trace, MethodBase.GetCurrentMethod().Name, string.Format("1 SSOType: {0}, SSO Login URL: {1}", SSOType, _loginResult.LoginURL));
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00010, ex.Message), ex);
                ErrorMessage = Application.Current.FindResource("GenericError").ToString();
                Show();
                // The email panel is made visible again so the user can retry from the address
                // step.
                pnlSSO.Visibility = Visibility.Visible;
                Utils.Instance.CloseLoadingScreen();
            }
        }

        /// <summary>
        /// Event triggered when webbrowser content loaded.
        /// </summary>
        /// <param name="sender">Parameter of type object representing object on which event is occurs</param>
        /// <param name="e">Parameter of type NavigationEventArgs providing information about event.</param>
        private void webBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            // Runs for each page the embedded browser finishes loading during SSO. Intermediate
            // pages return early, error cases fall through to the shared error block, and a found
            // artifact or code ends in the same bg_ProcessLoginResults handoff as the other login
            // paths.
            try
            {
                string sError = string.Empty;
                string sSAMLArtifact = string.Empty;
                // The document is used as a dynamic COM object, so members such as url, title and
                // getElementById are bound at run time; a missing member throws into the catch
                // below.
                dynamic webDoc = webBrowser.Document;
                Logger.Log(LoggingLevel.Trace, MethodBase.GetCurrentMethod().Name, string.Format("1 SSOType: {0},  URL : {1}", SSOType, webDoc.url));
                CloudSync_SyncAPI.LoginResult loginResult = new CloudSync_SyncAPI.LoginResult();

                if (SSOType == Utils.SSOType.ADFS.ToString() || SSOType == Utils.SSOType.OneLogin.ToString() || SSOType == Utils.SSOType.SAML20.ToString())
                {
                    // For ADFS, OneLogin and SAML20, a page containing the element
                    // "hdSAMLResponse" carries the artifact in its value attribute.
                    var SAMLartifactElement = webDoc.getElementById("hdSAMLResponse");
                    if (SAMLartifactElement != null)
                    {
                        sSAMLArtifact = (string)SAMLartifactElement.getAttribute("value");
                        if (!string.IsNullOrEmpty(sSAMLArtifact))
                        {
                            loginResult = CloudAccess.SSOAuthentication(txtEmailAddress.Text, sSAMLArtifact, (Utils.SSOType)Enum.Parse(typeof(Utils.SSOType), SSOType), "", "");
                            if (!string.IsNullOrEmpty(loginResult.ErrorMessage))
                            {
                                sError = loginResult.ErrorMessage;
                            }
                        }
                        else
                        {
                            // The element exists but its value is empty, which is reported as an
                            // authentication code error.
                            sError = Application.Current.FindResource("AuthCodeError").ToString();
                        }
                    }
                    else
                    {
                        if (SSOType == Utils.SSOType.OneLogin.ToString())
                        {
                            // For OneLogin, a page titled exactly "OneLogin" is shown for user
                            // input; any other title hides the browser and shows the loading
                            // screen while further loads continue.
                            if (webDoc.title == "OneLogin")
                            {
                                Show();
                                Utils.Instance.CloseLoadingScreen();
                                pnlWebBrowser.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                pnlWebBrowser.Visibility = Visibility.Hidden;
                                Utils.Instance.LoadLoadingScreen(this, Title, Application.Current.FindResource("PleaseWait").ToString(), Application.Current.FindResource("LoginSigningYou").ToString());
                            }
                            Logger.Log(LoggingLevel.Trace, MethodBase.GetCurrentMethod().Name, string.Format("2 SSOType: {0}, Response: {1}, URL: {2}", SSOType, webDoc.title, webDoc.url));
                            return;
                        }
                        else if (SSOType == Utils.SSOType.ADFS.ToString())
                        {
                            Logger.Log(LoggingLevel.Trace, MethodBase.GetCurrentMethod().Name, string.Format("3 SSOType: {0}, Response: {1}, URL: {2}", SSOType, webDoc.title, webDoc.url));
                            // For ADFS, an empty title sends the user back to the email panel, a
                            // title containing "HTTP 400" becomes an error, and any other title
                            // waits for the next load.
                            if (string.IsNullOrEmpty(webDoc.title))
                            {
                                Show();
                                Utils.Instance.CloseLoadingScreen();
                                pnlSSO.Visibility = Visibility.Visible;
                                return;
                            }
                            else if (webDoc.title.Contains("HTTP 400"))
                            {
                                sError = Application.Current.FindResource("UnexpectedError").ToString();
                            }
                            else
                            {
                                return;
                            }
                        }
                        else if (SSOType == Utils.SSOType.SAML20.ToString())
                        {
                            // For SAML20 without the artifact element, the page is shown with the
                            // Sign In and web Cancel buttons hidden; the error block below makes
                            // them visible again.
                            Logger.Log(LoggingLevel.Trace, MethodBase.GetCurrentMethod().Name, string.Format("3 SSOType: {0}, Response: {1}, URL: {2}", SSOType, webDoc.title, webDoc.url));
                            Show();
                            btnSignIn.Visibility = Visibility.Hidden;
                            btnCancelWeb.Visibility = Visibility.Hidden;
                            Utils.Instance.CloseLoadingScreen();
                            return;
                        }
                    }
                }
                else if (SSOType == Utils.SSOType.GoogleAuth.ToString())
                {
                    // For GoogleAuth the code comes either from an element with id "code" or from
                    // the page title.
                    var authCodeElement = webDoc.getElementById("code");
                    if (authCodeElement != null)
                    {
                        Utils.Instance.LoadLoadingScreen(this, Title, Application.Current.FindResource("PleaseWait").ToString(), Application.Current.FindResource("LoginSigningYou").ToString());
                        sSAMLArtifact = (string)authCodeElement.getAttribute("value");
                        if (!string.IsNullOrEmpty(sSAMLArtifact))
                        {
                            Logger.Log(LoggingLevel.Trace, MethodBase.GetCurrentMethod().Name, string.Format("3 SSOType: {0}, Found Auth code directly", SSOType));

                            loginResult = CloudAccess.SSOAuthentication(txtEmailAddress.Text, sSAMLArtifact, Utils.SSOType.GoogleAuth, "", "");
                            if (!string.IsNullOrEmpty(loginResult.ErrorMessage))
                            {
                                sError = loginResult.ErrorMessage;
                            }
                            // The SSO button is hidden once a code is found this way;
                            // btnCancelWeb_Click shows it again.
                            btnSSO.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            sError = Application.Current.FindResource("AuthCodeError").ToString();
                        }
                    }
                    else if (webDoc.title.StartsWith("Success"))
                    {
                        Utils.Instance.LoadLoadingScreen(this, Title, Application.Current.FindResource("PleaseWait").ToString(), Application.Current.FindResource("LoginSigningYou").ToString());
                        // The title is split on '&' and the text after the first "code=" is taken.
                        // For example, "Success state=1&code=XYZ" splits into "Success state=1"
                        // and "code=XYZ", giving "XYZ".
                        foreach (var element in webDoc.title.Split('&'))
                        {
                            int iCodeStIndex = element.IndexOf("code=");
                            if (iCodeStIndex > -1)
                            {
                                sSAMLArtifact = element.Substring(iCodeStIndex + 5);
                                break;
                            }
                        }
                        if (!string.IsNullOrEmpty(sSAMLArtifact))
                        {
                            loginResult = CloudAccess.SSOAuthentication(txtEmailAddress.Text, sSAMLArtifact, Utils.SSOType.GoogleAuth, "", "");
                            if (!string.IsNullOrEmpty(loginResult.ErrorMessage))
                            {
                                sError = loginResult.ErrorMessage;
                            }

                        }
                        else
                        {
                            sError = Application.Current.FindResource("AuthCodeError").ToString();
                        }
                    }
                    else
                    {
                        // Any other page is shown so the user can keep going through the
                        // provider's sign-in.
                        Show();
                        Utils.Instance.CloseLoadingScreen();
                        pnlWebBrowser.Visibility = Visibility.Visible;
                        Logger.Log(LoggingLevel.Trace, MethodBase.GetCurrentMethod().Name, string.Format("3 SSOType: {0}, Response: {1}", SSOType, webDoc.title));
                        return;
                    }
                }
                else
                {
                    // A type that no branch handles becomes an error that starts with the type
                    // name, for example "X " followed by the resource text.
                    sError = SSOType + " " + Application.Current.FindResource("SSOTypeError").ToString();
                }

                // The browser is hidden on both the error and success paths that reach this point.
                pnlWebBrowser.Visibility = Visibility.Hidden;
                if (!string.IsNullOrEmpty(sError))
                {
                    // Errors bring back the window, the email panel and the two buttons that the
                    // SAML20 branch may have hidden.
                    Show();
                    Utils.Instance.CloseLoadingScreen();
                    ErrorMessage = sError;
                    pnlSSO.Visibility = Visibility.Visible;
                    btnSignIn.Visibility = Visibility.Visible;
                    btnCancelWeb.Visibility = Visibility.Visible;
                    return;
                }

                // Asks the browser document to clear its cached authentication before login
                // continues.
                webDoc.execCommand("ClearAuthenticationCache", false, null);

                // Login SUCCESS
                Utils.msToken = loginResult.Token;
                // Marks the session as SSO so bg_ProcessLoginResults skips the registry password
                // write.
                Utils.bSSOUser = true;
                Logger.Log(LoggingLevel.Trace, MethodBase.GetCurrentMethod().Name, string.Format("4 SSOType: {0}", SSOType));
                // Same handoff as the other paths, using the client ID and username stored by
                // SSOAuthentication rather than the text box values.
                BackgroundWorker bgLoginUserCompletedDW = new BackgroundWorker();
                bgLoginUserCompletedDW.DoWork += new DoWorkEventHandler(bg_ProcessLoginResults);
                string[] arrParams = { loginResult.Token, Utils.msClientID, Utils.msUserName, loginResult.ClientEncryptedPassword };
                bgLoginUserCompletedDW.RunWorkerAsync(arrParams);
            }
            catch (Exception ex)
            {
                // Errors here, including failed dynamic member access on the document, show the
                // generic message and close the loading screen.
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.m00010, ex.Message), ex);
                ErrorMessage = Application.Current.FindResource("GenericError").ToString();
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                    delegate ()
                    {
                        Show();
                        Utils.Instance.CloseLoadingScreen();
                    }));
            }
        }
    }
}
