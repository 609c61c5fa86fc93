/*
 * A start-up splash window shows localized please-wait and initializing texts from application
 * resources. It exposes a write-only Message for progress text, and the user can drag it with the
 * left mouse button or minimize it.
 */
using System;
using System.Reflection;

using System.Windows;
using System.Windows.Input;

using CloudSyncBase;


namespace CloudSync
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        public string Message
        {
            set
            {
                tbMessage.Text = value;
            }
        }

        public SplashScreen()
        {
            try
            {
                InitializeComponent();
                Title = DefineString.AppName;

                tbPleaseWait.Text = Application.Current.FindResource("PleaseWait").ToString();
                tbMessage.Text = Application.Current.FindResource("InitializingApp").ToString();
            }
            catch (Exception ex)
            {
                // Any failure building the window or finding a resource is logged under the
                // constructor's name instead of thrown, so construction still finishes.
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, ex);
            }
        }

        private void Screen_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

    }
}
