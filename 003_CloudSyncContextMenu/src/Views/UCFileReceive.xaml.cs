using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CloudSyncBase;
using CloudSyncContextMenu.Helpers;
using SyncAPI = CloudSync.CloudSync_SyncAPI;

namespace CloudSyncContextMenu.Views
{
	/// <summary>
	/// Sends a FileReceive link, through which others upload into the folder selected in Explorer.
	/// When loaded it signs in with the account stored by the sync app and finds the folder's server
	/// path; then "Get link" creates the receive link and "Send e-mail" sends it to the recipients.
	/// </summary>
	public partial class UCFileReceive : UserControl
	{
		#region Fields and Properties

		// Session token of the sign-in made when the control loaded; ended by LogoutUser
		private string msToken = string.Empty;
		// The selected folder as the server knows it
		private string msFolderServerPath = string.Empty;
		// The receive link defaults, sent back unchanged with the link request
		private SyncAPI.GetDropBoxDefaultsResult mobjDropBoxDefaults;

		public event EventHandler OnCloseButtonClick;
		public event EventHandler OnGLinkButtonClick;
		public event EventHandler OnSendEmailButtonClick;

		/// <summary>
		/// The full local path of the selected folder (the menu offers this for one folder only).
		/// </summary>
		public IEnumerable<string> SelectedItemList {
			get;
			set;
		}

		#endregion

		public UCFileReceive()
		{
			InitializeComponent();
		}

		#region Event handlers

		void UCFileReceive_Loaded(object sender, RoutedEventArgs e)
		{
			SQLiteConnection objConnection = null;
			string sError = string.Empty;

			try {
				Cursor = Cursors.Wait;
				string sPath = SelectedItemList.First();
				txtFolder.Text = sPath.GetItemName();

				if( !DbHandlerBase.BaseInstance.OpenConnectionBase(ref objConnection) ) {
					ShowMessage(FindResource("FSMsgDatabaseError").ToString(), true);
					return;
				}

				// Sign in as the account the sync app uses
				msToken = Utils.GetToken(DbHandlerBase.BaseInstance.GetPreferenceValueBase(ref objConnection, DbHandlerBase.PREF_CLIENT_ID),
				                         DbHandlerBase.BaseInstance.GetPreferenceValueBase(ref objConnection, DbHandlerBase.PREF_USER_NAME),
				                         ref sError);
				if( string.IsNullOrEmpty(msToken) ) {
					ShowMessage(string.IsNullOrEmpty(sError) ? FindResource("FSMsgSignInFailed").ToString() : sError, true);
					return;
				}

				msFolderServerPath = Utils.GetItemServerPath(sPath, "folder", objConnection);
				if( string.IsNullOrEmpty(msFolderServerPath) ) {
					ShowMessage(string.Format(FindResource("FSMsgItemNotSynced").ToString(), sPath), true);
					return;
				}

				mobjDropBoxDefaults = CloudAccess.GetDropboxDefaults(msToken);
				if( !string.IsNullOrEmpty(mobjDropBoxDefaults.ErrorMessage) ) {
					ShowMessage(mobjDropBoxDefaults.ErrorMessage, true);
					return;
				}
				txtSubject.Text = mobjDropBoxDefaults.Subject;
				txtMessage.Text = mobjDropBoxDefaults.EmailBody;

				// The e-mail goes out as the user or as support
				SyncAPI.ElinkSentFromEmailResult objEmailIDs = CloudAccess.GetUserAndSupportEmailID(msToken);
				if( !string.IsNullOrEmpty(objEmailIDs.ErrorMessage) ) {
					ShowMessage(objEmailIDs.ErrorMessage, true);
					return;
				}
				cmbFrom.ItemsSource = new[] { objEmailIDs.UserEmailID, objEmailIDs.SupportEmailID }.Where(sEmail => !string.IsNullOrEmpty(sEmail)).ToList();
				cmbFrom.SelectedIndex = 0;

				btnGetLink.IsEnabled = true;
				btnSendEmail.IsEnabled = true;

			} catch (Exception ex) {
				Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
				ShowMessage(ex.Message, true);
			} finally {
				DbHandlerBase.BaseInstance.CloseDBConnectionBase(ref objConnection);
				Cursor = null;
			}
		}

		void btnGetLink_Click(object sender, RoutedEventArgs e)
		{
			Cursor = Cursors.Wait;
			SyncAPI.SendElinkResult objResult = CloudAccess.SendDropboxlink(msToken, GetLinkParameter(string.Empty, "N"));
			Cursor = null;

			if( !string.IsNullOrEmpty(objResult.ErrorMessage) ) {
				ShowMessage(objResult.ErrorMessage, true);
				return;
			}

			// The link takes the place of the e-mail fields; the form shrinks to match
			txtLink.Text = objResult.ElinkURL;
			pnlLink.Visibility = Visibility.Visible;
			pnlFrom.Visibility = pnlSubject.Visibility = pnlMessage.Visibility = Visibility.Collapsed;
			btnGetLink.Visibility = btnSendEmail.Visibility = Visibility.Collapsed;
			ShowMessage(FindResource("FSMsgLinkCreated").ToString(), false);

			if( OnGLinkButtonClick != null ) {
				OnGLinkButtonClick(this, EventArgs.Empty);
			}
		}

		void btnSendEmail_Click(object sender, RoutedEventArgs e)
		{
			string sRecipients = txtTo.Text.Trim();
			if( string.IsNullOrEmpty(sRecipients) ) {
				ShowMessage(FindResource("FSMsgNoRecipients").ToString(), true);
				return;
			}
			if( !Utils.ValidateEMails(sRecipients) ) {
				ShowMessage(FindResource("FSMsgInvalidEmail").ToString(), true);
				return;
			}

			Cursor = Cursors.Wait;
			SyncAPI.SendElinkResult objResult = CloudAccess.SendDropboxlink(msToken, GetLinkParameter(sRecipients, "Y"));
			Cursor = null;

			if( !string.IsNullOrEmpty(objResult.ErrorMessage) ) {
				ShowMessage(objResult.ErrorMessage, true);
				return;
			}

			// Sent: only the outcome and Close remain; the form shrinks to match
			pnlMessage.Visibility = Visibility.Collapsed;
			btnGetLink.Visibility = btnSendEmail.Visibility = Visibility.Collapsed;
			ShowMessage(FindResource("FSMsgEmailSent").ToString(), false);

			if( OnSendEmailButtonClick != null ) {
				OnSendEmailButtonClick(this, EventArgs.Empty);
			}
		}

		void btnClose_Click(object sender, RoutedEventArgs e)
		{
			if( OnCloseButtonClick != null ) {
				OnCloseButtonClick(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Ends the session opened when the control loaded, if there is one.
		/// </summary>
		public void LogoutUser()
		{
			if( string.IsNullOrEmpty(msToken) ) {
				return;
			}

			SyncAPI.LogoutResult objResult = CloudAccess.LogoutUser(msToken);
			if( !string.IsNullOrEmpty(objResult.ErrorMessage) ) {
				Logger.Log(LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, objResult.ErrorMessage);
			}
			msToken = string.Empty;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// The receive link request for the folder; sSendMail "Y" has the server e-mail the link to
		/// sRecipients, "N" only creates it.
		/// </summary>
		SyncAPI.SendFRLinkParameter GetLinkParameter(string sRecipients, string sSendMail)
		{
			return new SyncAPI.SendFRLinkParameter {
				FolderPath = msFolderServerPath,
				RecipientsEmailAddresses = sRecipients,
				SendEmail = sSendMail,
				EmailAsSender = Convert.ToString(cmbFrom.SelectedItem),
				Subject = txtSubject.Text,
				EmailBody = txtMessage.Text,
				DropBoxDefault = mobjDropBoxDefaults
			};
		}

		void ShowMessage(string sMessage, bool bIsError)
		{
			txtStatus.Text = sMessage;
			txtStatus.Foreground = bIsError ? Brushes.LightSalmon : Brushes.White;
		}

		#endregion
	}
}
