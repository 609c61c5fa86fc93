/*
 * A status window whose title and message start empty and are replaced by callers through the
 * update methods, while only minimizing is allowed as a resize mode. Its window buttons are hidden
 * by a helper once the native window exists.
 */
using System;
using System.Windows;

using CloudSync.Helpers;


namespace CloudSync
{
    /// <summary>
    /// Interaction logic for Loading.xaml
    /// </summary>
    public partial class Loading : Window
    {
        public Loading()
        {
            InitializeComponent();
            // Hiding is deferred to SourceInitialized, which fires after the native window handle
            // is created.
            SourceInitialized += Loading_SourceInitialized;
            ResizeMode = ResizeMode.CanMinimize;

            tbMessageTitle.Text = string.Empty;
            tbMessage.Text = string.Empty;
        }

        private void Loading_SourceInitialized(object sender, EventArgs e)
        {
            Utils.HideAllWindowButtons(this);
        }

        public void UpdateTitle(string sTitle)
        {
            tbMessageTitle.Text = sTitle;
        }

        public void UpdateMessage(string sMessage)
        {
            tbMessage.Text = sMessage;
        }

        public void UpdateTitleAndMessage(string sTitle, string sMessage)
        {
            tbMessageTitle.Text = sTitle;
            tbMessage.Text = sMessage;
        }
    }
}
