/*
 * Hosts the WPF file-share control inside a WinForms window via ElementHost. The constructor
 * guarantees a WPF Application with merged string resources, and Load creates the control, hands
 * it the selected paths and listens for its events. Button events shrink the window, and closing
 * the form logs the user out through the control.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace CloudSyncContextMenu.Views
{
	public partial class FrmFileShare : Form
	{
		public IEnumerable<string> SelectedItemList {
			get;
			set;
		}

		public FrmFileShare()
		{
			// Creates a WPF Application only when none exists, since a second one in the same
			// AppDomain throws. CloudAccess needs Application.Current for its resource lookups.
			if( System.Windows.Application.Current == null ) {
				new System.Windows.Application().Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/CloudSyncContextMenu;component/Resources/Strings.xaml", UriKind.Relative) });
			}

			InitializeComponent();

			Text = string.Format("{0} | {1}", CloudSyncBase.DefineString.AppName, "FileShare");

		}

		void FrmFileShare_Load(object sender, EventArgs e)
		{
			try {

				ctrlHost = new ElementHost();
				ctrlHost.Dock = DockStyle.Fill;
				panelHost.Controls.Add(ctrlHost);

				ctrlFileShare = new UCFileShare();
				// Close and the two resize events are the only signals the form handles from the
				// control.
				ctrlFileShare.OnCloseButtonClick += new EventHandler(ctrlFileShare_OnCloseButtonClick);
				ctrlFileShare.OnGLinkButtonClick += new EventHandler(ctrlFileShare_OnGLinkButtonClick);
				ctrlFileShare.OnSendEmailButtonClick += new EventHandler(ctrlFileShare_OnSendEmailButtonClick);
				// The value is read only here during Load, so it must be assigned before the form
				// is shown.
				ctrlFileShare.SelectedItemList = SelectedItemList;
				
				ctrlHost.Child = ctrlFileShare;

			} catch (Exception ex) {
				// A failure is only logged, so the window remains visible with nothing inside the
				// panel.
				CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
			}
		}

		void ctrlFileShare_OnCloseButtonClick(object sender, EventArgs e)
		{
			Close();
		}

		void ctrlFileShare_OnGLinkButtonClick(object sender, EventArgs e)
		{
			// The height shrinks by 90 pixels on every raise, so three raises remove 270.
			Height -= 90;
		}

		void ctrlFileShare_OnSendEmailButtonClick(object sender, EventArgs e)
		{
			Height -= 75;
		}

		void FrmFileShare_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The control is null when Load failed early or never ran, so LogoutUser is called
			// only when it exists.
			if( ctrlFileShare != null ) {
				ctrlFileShare.LogoutUser();
			}
		}
	}

}
