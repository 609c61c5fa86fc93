using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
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
	/// Sends a FileShare link for the items selected in Explorer. When loaded it signs in with the
	/// account stored by the sync app and finds the server path of each item; then "Get link"
	/// creates one general link for the items and "Send e-mail" sends the links to the recipients.
	/// </summary>
	public partial class UCFileShare : UserControl
	{
		#region Fields and Properties

		// Session token of the sign-in made when the control loaded; ended by LogoutUser
		private string msToken = string.Empty;
		// The selected items as the server knows them
		private SyncAPI.ItemDetails[] maItemDetails;
		// The link defaults, sent back unchanged with the e-mail
		private SyncAPI.GetELinkDefaultsResult mobjElinkDefaults;

		public event EventHandler OnCloseButtonClick;
		public event EventHandler OnGLinkButtonClick;
		public event EventHandler OnSendEmailButtonClick;

		/// <summary>
		/// The full local paths of the items to share.
		/// </summary>
		public IEnumerable<string> SelectedItemList {
			get;
			set;
		}

		#endregion

		public UCFileShare()
		{
			InitializeComponent();
		}

		#region Event handlers

		void UCFileShare_Loaded(object sender, RoutedEventArgs e)
		{
			SQLiteConnection objConnection = null;
			string sError = string.Empty;

			try {
				Cursor = Cursors.Wait;
				txtItems.Text = string.Join(", ", SelectedItemList.Select(sPath => sPath.GetItemName()));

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

				// Server path of each selected item
				List<SyncAPI.ItemDetails> lstItemDetails = new List<SyncAPI.ItemDetails>();
				foreach( string sPath in SelectedItemList ) {
					string sItemType = Directory.Exists(sPath) ? "folder" : "file";
					string sServerPath = Utils.GetItemServerPath(sPath, sItemType, objConnection);
					if( string.IsNullOrEmpty(sServerPath) ) {
						ShowMessage(string.Format(FindResource("FSMsgItemNotSynced").ToString(), sPath), true);
						return;
					}
					lstItemDetails.Add(new SyncAPI.ItemDetails { ItemPath = sServerPath, ItemType = sItemType });
				}

				mobjElinkDefaults = CloudAccess.GetElinkDefaults(msToken);
				if( !string.IsNullOrEmpty(mobjElinkDefaults.ErrorMessage) ) {
					ShowMessage(mobjElinkDefaults.ErrorMessage, true);
					return;
				}
				txtSubject.Text = mobjElinkDefaults.Subject;
				txtMessage.Text = mobjElinkDefaults.EmailBody;

				// The e-mail goes out as the user or as support
				SyncAPI.ElinkSentFromEmailResult objEmailIDs = CloudAccess.GetUserAndSupportEmailID(msToken);
				if( !string.IsNullOrEmpty(objEmailIDs.ErrorMessage) ) {
					ShowMessage(objEmailIDs.ErrorMessage, true);
					return;
				}
				cmbFrom.ItemsSource = new[] { objEmailIDs.UserEmailID, objEmailIDs.SupportEmailID }.Where(sEmail => !string.IsNullOrEmpty(sEmail)).ToList();
				cmbFrom.SelectedIndex = 0;

				maItemDetails = lstItemDetails.ToArray();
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
			string sRecipients = txtTo.Text.Trim();
			bool bSendMail = chkSendMail.IsChecked == true;

			// Recipients matter only when the link is e-mailed
			if( bSendMail && !CheckRecipients(sRecipients) ) {
				return;
			}

			Cursor = Cursors.Wait;
			SyncAPI.SendElinkListResult objResult = CloudAccess.CreateGeneralLink(msToken, maItemDetails, sRecipients, bSendMail ? "Y" : "N", pwdPassword.Password);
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
			if( !CheckRecipients(sRecipients) ) {
				return;
			}

			Cursor = Cursors.Wait;
			SyncAPI.SendElinkResult objResult = CloudAccess.SendItemsElink(msToken, maItemDetails, mobjElinkDefaults, sRecipients, Convert.ToString(cmbFrom.SelectedItem),
			                                                               txtSubject.Text, txtMessage.Text, pwdPassword.Password);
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
		/// Whether sRecipients holds e-mail addresses separated by semicolons; shows why not.
		/// </summary>
		bool CheckRecipients(string sRecipients)
		{
			if( string.IsNullOrEmpty(sRecipients) ) {
				ShowMessage(FindResource("FSMsgNoRecipients").ToString(), true);
				return false;
			}
			if( !Utils.ValidateEMails(sRecipients) ) {
				ShowMessage(FindResource("FSMsgInvalidEmail").ToString(), true);
				return false;
			}
			return true;
		}

		void ShowMessage(string sMessage, bool bIsError)
		{
			txtStatus.Text = sMessage;
			txtStatus.Foreground = bIsError ? Brushes.LightSalmon : Brushes.White;
		}

		#endregion
	}
}
