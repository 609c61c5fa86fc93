/*
 * Hosts the WPF file-receive control inside a fixed-size, topmost WinForms window. The constructor
 * ensures a WPF Application with merged string resources exists, and then Load builds the
 * ElementHost and wires the control's events. Button events shrink the window, and closing logs
 * the control's user out.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace CloudSyncContextMenu.Views
{
	public partial class FrmFileReceive : Form
	{
		public IEnumerable<string> SelectedItemList {
			get;
			set;
		}

		public FrmFileReceive()
		{
			// At most one WPF Application can exist per AppDomain, so one is created only when
			// none exists. This makes Application.Current available for CloudAccess's FindResource
			// lookups.
			if( System.Windows.Application.Current == null ) {
				new System.Windows.Application().Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/CloudSyncContextMenu;component/Resources/Strings.xaml", UriKind.Relative) });
			}

			InitializeComponent();

			Text = string.Format("{0} | {1}", CloudSyncBase.DefineString.AppName, "FileReceive");
		}

		void FrmFileReceive_Load(object sender, EventArgs e)
		{
			try {

				ctrlHost = new ElementHost();
				ctrlHost.Dock = DockStyle.Fill;
				panelHost.Controls.Add(ctrlHost);

				ctrlFileReceive = new UCFileReceive();
				// The control signals through these events. The form reacts to them by closing or
				// resizing.
				ctrlFileReceive.OnCloseButtonClick += new EventHandler(ctrlFileReceive_OnCloseButtonClick);
				ctrlFileReceive.OnGLinkButtonClick += new EventHandler(ctrlFileReceive_OnGLinkButtonClick);
				ctrlFileReceive.OnSendEmailButtonClick += new EventHandler(ctrlFileReceive_OnSendEmailButtonClick);
				// The selection is copied at Load, so it must be set before Show. Setting it
				// afterwards never reaches the control.
				ctrlFileReceive.SelectedItemList = SelectedItemList;
				
				ctrlHost.Child = ctrlFileReceive;

			} catch (Exception ex) {
				// If setup fails, the error is logged and the window stays open with an empty
				// panel.
				CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Empty, ex);
			}
		}

		void ctrlFileReceive_OnCloseButtonClick(object sender, EventArgs e)
		{
			Close();
		}

		void ctrlFileReceive_OnGLinkButtonClick(object sender, EventArgs e)
		{
			// Every raise shrinks the window again: two raises take 180 pixels off its height.
			Height -= 90;
		}

		void ctrlFileReceive_OnSendEmailButtonClick(object sender, EventArgs e)
		{
			Height -= 75;
		}

		void FrmFileReceive_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The check is needed because the control is null if Load never ran or failed before
			// it was created.
			if( ctrlFileReceive != null ) {
				ctrlFileReceive.LogoutUser();
			}
		}
	}

}
