/*
 * Holds a splash window in a static property set elsewhere and lets any thread show it, change its
 * message or close it. Close and ShowText check the window's Dispatcher and, off its thread, run
 * the work there through a synchronous Invoke. Close clears the property, so later calls do
 * nothing until a new window is assigned.
 */
using CloudSyncBase;
using System;
using System.Reflection;
using System.Windows.Threading;

namespace CloudSync.Helpers
{
    internal class SplashScreenHelper
    {
        public static SplashScreen SplashScreen { get; set; }

        /// <summary>
        /// Unlike Close and ShowText, this calls Show directly without checking the dispatcher.
        /// </summary>
        public static void Show()
        {
            if (SplashScreen != null)
            {
                SplashScreen.Show();
            }
        }

        public static void Close()
        {
            try
            {
                if (SplashScreen == null) return;

                // Invoke blocks the caller until the window's thread has closed it and cleared the
                // property.
                if (!SplashScreen.Dispatcher.CheckAccess())
                {
                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        SplashScreen.Close();
                        SplashScreen = null;
                    }));
                }
                else
                {
                    SplashScreen.Close();
                    SplashScreen = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, String.Format(DefineString.m00059, ex.Message), ex);
            }
        }

        /// <summary>
        /// A null SplashScreen makes this a silent no-op; any failure is logged as Fatal with the
        /// exception message.
        /// </summary>
        public static void ShowText(string text)
        {
            try
            {
                if (SplashScreen == null) return;

                if (!SplashScreen.Dispatcher.CheckAccess())
                {
                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        SplashScreen.Message = text;
                    }));
                }
                else
                {
                    SplashScreen.Message = text;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Fatal, MethodBase.GetCurrentMethod().Name, String.Format(DefineString.m00060, ex.Message), ex);
            }
        }
    }
}
