/*
 * Shows a notification window about a newer version of the application, with title and message
 * text built from resource format strings and the application name. Clicking the update area opens
 * UpdateUrl when one is set, and both clickable areas close the window.
 */
namespace CloudSync.Views
{
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Input;
	using CloudSyncBase;

	/// <summary>
	/// New version notification window
	/// </summary>
	public partial class NewVersionWindow : Window
	{
		/// <summary>
		/// Gets or sets UpdateUrl.
		/// </summary>
		public string UpdateUrl
		{ get; set; }

		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="NewVersionWindow"/> class.
		/// </summary>
		public NewVersionWindow()
		{
			this.InitializeComponent();
			
			this.tbTitle.Text = string.Format(Application.Current.FindResource("NVTbTitle").ToString(), DefineString.AppName);
			this.tbMessage.Text = string.Format(Application.Current.FindResource("NVTbMessage").ToString(), DefineString.AppName);
		}

		private void grdUpdate_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (!string.IsNullOrEmpty(this.UpdateUrl))
			{
				Process.Start(this.UpdateUrl);
			}

			Close();
		}

		private void tbClose_MouseDown(object sender, MouseButtonEventArgs e)
		{
			Close();
		}

		#endregion

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// WorkArea leaves out the taskbar, so subtracting the window's size places the window
			// flush in the bottom-right corner of the usable screen.
			System.Windows.Rect workingArea = System.Windows.SystemParameters.WorkArea;
			this.Left = workingArea.Right - Width;
			this.Top = workingArea.Bottom - Height;
		}
	}
}
