/*
 * Wraps a SOAP client for the sync web service and exposes one static call per service operation.
 * The static constructor runs before any member is used. It sets process-wide certificate and TLS
 * rules, builds the endpoint URL, and creates a single client that every call shares. That binding
 * uses transport security only for https URLs. Each wrapper forwards its arguments to the matching
 * operation and does not rethrow. On failure it returns a new result object whose ErrorMessage
 * holds either a localized offline message or the exception text.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using SyncAPI = CloudSync.CloudSync_SyncAPI;

namespace CloudSyncContextMenu
{
	class CloudAccess
	{
		/// <summary>
		/// Base URL taken from GetSyncAPIUrl. The suffix is appended with no separator, so this
		/// must end in a slash: "X/" becomes "X/SyncApp/SyncAPI.asmx".
		/// </summary>
		static string msEndpointURL;
		const string SYNCAPI_URL_SUFFIX = "SyncApp/SyncAPI.asmx";

		public static string msSyncAPIEndpointURL;

		/// <summary>
		/// Backing field for the one client instance shared by all callers in the process.
		/// </summary>
		static SyncAPI.SyncAPISoapClient objSyncAPI;

        /// <summary>
        /// Accepts the server certificate only when SslPolicyErrors is None, meaning chain, name
        /// and availability checks all passed.
        /// </summary>
        private static bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        static CloudAccess()
		{
			// ServicePointManager settings are process-wide, so they also apply to other web
			// requests made in the host process.
			ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateCertificate);
			// The flags are OR-ed together, letting the connection negotiate TLS 1.0, 1.1 or 1.2.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
			msEndpointURL = GetSyncAPIUrl();
			msSyncAPIEndpointURL = msEndpointURL + SYNCAPI_URL_SUFFIX;

			// Declate Binding
			BasicHttpBinding objBasicHttpBinding = new BasicHttpBinding();
			if (msEndpointURL.StartsWith("https", StringComparison.InvariantCultureIgnoreCase)) {
				objBasicHttpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
			}

            // Thirty minutes each way, so slow uploads or large responses do not time out at the
            // binding's shorter defaults.
            objBasicHttpBinding.SendTimeout = new TimeSpan(0, 30, 0);
            objBasicHttpBinding.ReceiveTimeout = new TimeSpan(0, 30, 0);
            // Lifts the binding's default 65,536-byte cap on replies to the largest value the
            // property accepts.
            objBasicHttpBinding.MaxReceivedMessageSize = Int32.MaxValue;

            // Declare Endpoint
            EndpointAddress objEndpointAddress = new EndpointAddress(msSyncAPIEndpointURL);

			// Create SyncAPI client
			SyncAPI = new SyncAPI.SyncAPISoapClient(objBasicHttpBinding, objEndpointAddress);
		}

		/// <summary>
		/// Exposes the shared client. Assigning a new one changes it for every later call.
		/// </summary>
		public static SyncAPI.SyncAPISoapClient SyncAPI {
			get { return objSyncAPI; }
			set { objSyncAPI = value; }
		}

		public static string GetSyncAPIUrl()
		{
			return CloudSyncBase.DefineString.DefaultEndpointURL;
		}

		/// <summary>
		/// Works only when bIsEncypted matches how sPassword was prepared: true sends
		/// PasswordEncyptedYes and false sends PasswordEncyptedNo to the service.
		/// </summary>
		public static SyncAPI.LoginResult LoginUser( string sUserName, string sPassword, long lClientID, bool bIsEncypted)
		{
			// This empty result is returned only if the call throws. On success it is replaced by
			// the service's own result object.
			SyncAPI.LoginResult objLoginResult = new SyncAPI.LoginResult();

			try {
				objLoginResult = SyncAPI.AccountLogin( 
                    CloudSyncBase.DefineString.APIKey, lClientID, sUserName, sPassword, 
                    string.Empty, 
                    bIsEncypted ? CloudSyncBase.DefineString.PasswordEncyptedYes : CloudSyncBase.DefineString.PasswordEncyptedNo );
			} catch (Exception ex) {

				// Callers check ErrorMessage instead of catching. FindResource needs
				// System.Windows.Application.Current to exist, which the forms' constructors
				// ensure.
				if( CloudSyncBase.UtilsBase.IsInternetDownError(ex.Message) )
				{
					objLoginResult.ErrorMessage = System.Windows.Application.Current.FindResource("LoginInternetIsDown").ToString();
				}
				else
				{
					objLoginResult.ErrorMessage = ex.Message;
				}
			}			

			return objLoginResult;
		}

		public static SyncAPI.LogoutResult LogoutUser( string sToken )
		{
			SyncAPI.LogoutResult objLogoutResult = new SyncAPI.LogoutResult();

			try {
				// Ends the session named by the token. Failures follow the same ErrorMessage
				// pattern as LoginUser.
				objLogoutResult = SyncAPI.Logout( sToken );

			} catch (Exception ex) {

				if( CloudSyncBase.UtilsBase.IsInternetDownError(ex.Message) )
				{
					objLogoutResult.ErrorMessage = System.Windows.Application.Current.FindResource("LoginInternetIsDown").ToString();
				}
				else
				{
					objLogoutResult.ErrorMessage = ex.Message;
				}

			}	
			return objLogoutResult;
		}

		public static SyncAPI.SendElinkListResult CreateGeneralLink( string sToken, SyncAPI.ItemDetails[] aItemDetails, string sRecepientsEmails,
		                                                             string sSendMail, string sPassword )
		{
			SyncAPI.SendElinkListResult objResult = new SyncAPI.SendElinkListResult();

			try {

				// Packs the items, recipients, send flag and link password into one parameter
				// object, because the service operation takes only the token and that object.
				SyncAPI.FSLinkParameter objParameter = new SyncAPI.FSLinkParameter();
				objParameter.ELinkItems = aItemDetails;
				objParameter.RecipientsEmailAddresses = sRecepientsEmails;
				objParameter.SendEmail = sSendMail;
				objParameter.ElinkPassWord = sPassword;

				objResult = SyncAPI.CreateFSGeneralLink( sToken, objParameter );

			} catch (Exception ex) {

				if( CloudSyncBase.UtilsBase.IsInternetDownError(ex.Message) )
				{
					objResult.ErrorMessage = System.Windows.Application.Current.FindResource("LoginInternetIsDown").ToString();
				}
				else
				{
					objResult.ErrorMessage = ex.Message;
				}
			}

			return objResult;
		}

		public static SyncAPI.GetELinkDefaultsResult GetElinkDefaults( string sToken )
		{
			SyncAPI.GetELinkDefaultsResult objResult = new SyncAPI.GetELinkDefaultsResult();

			try {

				// Fetches the session's default link settings. SendItemsElink takes an object of
				// this result type.
				objResult = SyncAPI.GetELinkDefaults( sToken );

			} catch (Exception ex) {

				if( CloudSyncBase.UtilsBase.IsInternetDownError(ex.Message) )
				{
					objResult.ErrorMessage = System.Windows.Application.Current.FindResource("LoginInternetIsDown").ToString();
				}
				else
				{
					objResult.ErrorMessage = ex.Message;
				}
			}

			return objResult;
		}

		public static SyncAPI.SendElinkResult SendItemsElink( string sToken, SyncAPI.ItemDetails[] aItemDetails, SyncAPI.GetELinkDefaultsResult objElinkResult,
		                                                      string sRecepientsEmails, string EmailAsSender, string sSubject, string sEmailBody, string sElinkPassword )
		{
			SyncAPI.SendElinkResult objSendElinkResult = new SyncAPI.SendElinkResult();
			try {
				SyncAPI.SendFSLinkParameter objParameter = new SyncAPI.SendFSLinkParameter();
				objParameter.ELinkItems = aItemDetails;
				objParameter.RecipientsEmailAddresses = sRecepientsEmails;
				objParameter.EmailAsSender = EmailAsSender;
				objParameter.Subject = sSubject;
				objParameter.EmailBody = sEmailBody;
				objParameter.ElinkPassWord = sElinkPassword;
				// The defaults object is forwarded unchanged as part of the request.
				objParameter.ElinkDefault = objElinkResult;
				
				objSendElinkResult = SyncAPI.SendFileShareLinks( sToken, objParameter );

			} catch (Exception ex) {

				if( CloudSyncBase.UtilsBase.IsInternetDownError(ex.Message) )
				{
					objSendElinkResult.ErrorMessage = System.Windows.Application.Current.FindResource("LoginInternetIsDown").ToString();
				}
				else
				{
					objSendElinkResult.ErrorMessage = ex.Message;
				}
			}
			return objSendElinkResult;
		}

		public static SyncAPI.ElinkSentFromEmailResult GetUserAndSupportEmailID( string sToken )
		{
			SyncAPI.ElinkSentFromEmailResult objResult = new SyncAPI.ElinkSentFromEmailResult();
			try {

				// Failures yield an empty result carrying only ErrorMessage, so callers must check
				// it before reading other fields.
				objResult = SyncAPI.GetUserAndSupportEmailID( sToken );

			} catch (Exception ex) {

				if( CloudSyncBase.UtilsBase.IsInternetDownError(ex.Message) )
				{
					objResult.ErrorMessage = System.Windows.Application.Current.FindResource("LoginInternetIsDown").ToString();
				}
				else
				{
					objResult.ErrorMessage = ex.Message;
				}
			}
			return objResult;
		}

		public static SyncAPI.GetDropBoxDefaultsResult GetDropboxDefaults( string sToken )
		{
			SyncAPI.GetDropBoxDefaultsResult objResult = new SyncAPI.GetDropBoxDefaultsResult();
			try {
				
				// Fetches the session's default settings for file-receive links.
				objResult = SyncAPI.GetDropBoxDefaults( sToken );
				
			} catch (Exception ex) {

				if( CloudSyncBase.UtilsBase.IsInternetDownError(ex.Message) )
				{
					objResult.ErrorMessage = System.Windows.Application.Current.FindResource("LoginInternetIsDown").ToString();
				}
				else
				{
					objResult.ErrorMessage = ex.Message;
				}
			}
			return objResult;

		}

		public static SyncAPI.SendElinkResult SendDropboxlink( string sToken, SyncAPI.SendFRLinkParameter objParameter )
		{
			SyncAPI.SendElinkResult objResult = new SyncAPI.SendElinkResult();
			try {
				
				// Unlike the share calls, the caller builds the whole parameter object. It is
				// passed straight to SendFileReceiveLinks.
				objResult = SyncAPI.SendFileReceiveLinks( sToken, objParameter );
				
			} catch (Exception ex) {

				if( CloudSyncBase.UtilsBase.IsInternetDownError(ex.Message) )
				{
					objResult.ErrorMessage = System.Windows.Application.Current.FindResource("LoginInternetIsDown").ToString();
				}
				else
				{
					objResult.ErrorMessage = ex.Message;
				}
			}
			return objResult;
		}

	}
}
