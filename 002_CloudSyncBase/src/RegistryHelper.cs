using System;
using System.Data;
using System.Reflection;
using System.Diagnostics;
using System.Text;
using Microsoft.Win32;

namespace CloudSyncBase
{
    /// <summary>
    /// This class provides functions to access values from the registry and create new registry keys.
    /// </summary>
    public class RegistryHelper : IDisposable
    {
        #region Variables

        private string msKey = DefineString.UIKey;
        private static RegistryHelper mobjInstance = null;

        /// <summary>
        /// Every read, write and delete resolves msKey under this root, so setting BaseRegistryKey
        /// redirects all of them.
        /// </summary>
        private RegistryKey baseRegistryKey = Registry.CurrentUser;

        #endregion

        #region Properties

        /// <summary>
        /// Returns an instance of RegistryHelper.
        /// </summary>
        public static RegistryHelper Instance
        {
            get
            {
                // Created on first access, then reused for every later call.
                if (mobjInstance == null)
                {
                    mobjInstance = new RegistryHelper();
                }
                return mobjInstance;
            }
        }

        /// <summary>
        /// Gets or sets the Registry Key where all registry values are going to be written.
        /// </summary>
        public RegistryKey BaseRegistryKey
        {
            get
            {
                return baseRegistryKey;
            }
            set
            {
                baseRegistryKey = value;
            }
        }

        #endregion

        #region Write & Read Function

        /// <summary>
        /// This function retrieves values from the registry specified with the keyname.
        /// </summary>
        /// <param name="sKeyName">KeyName whose value is to be retrieved</param>
        /// <returns>Returns a string containing the value for the corresponding registry key.</returns>
        public string ReadRegistry(string sKeyName, RegistryValueKind valueKind)
        {
            RegistryKey subkey = this.baseRegistryKey.OpenSubKey(this.msKey);
            // A missing key returns an empty string without logging.
            if (subkey == null)
            {
                return string.Empty;
            }

            try
            {
                if (valueKind == RegistryValueKind.Binary)
                {
                    byte[] bytes = (byte[])subkey.GetValue(sKeyName);
                    return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes);
                }

                // A missing value returns null here, not string.Empty. A value that is not a
                // string fails the cast and is logged as a read error.
                return (string)subkey.GetValue(sKeyName);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.RegistryReadError, sKeyName), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// This function writes the value for the corresponding keyname into registry.
        /// </summary>
        /// <param name="sKeyName">Key name whose value is to be written into the registry.</param>
        /// <param name="objValue">Value that is to be written into registry</param>
        /// <param name="valueKind">Value data type that is to be stored in the registry</param>
        /// <returns>Returns a bool stating whether writing was successful or not.</returns>
        public bool WriteIntoRegistry(string sKeyName, object objValue, RegistryValueKind valueKind)
        {
            try
            {
                // Opens the key for writing, creating it first if it does not exist.
                RegistryKey subkey = this.baseRegistryKey.CreateSubKey(this.msKey);

                if (valueKind == RegistryValueKind.Binary)
                {
                    // Characters outside ASCII are stored as '?', yet reads decode as UTF-8, so
                    // only ASCII text round-trips unchanged. A null objValue throws here, and the
                    // call returns false.
                    subkey.SetValue(sKeyName, Encoding.ASCII.GetBytes(objValue.ToString()), valueKind);
                }
                else
                {
                    subkey.SetValue(sKeyName, objValue.ToString(), valueKind);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.RegistryWriteError, sKeyName), ex);
                return false;
            }
        }

        /// <summary>
        /// This function deletes the value corresponding to the keyname from the register.
        /// </summary>
        /// <param name="sKeyName">Key name whose value is to be deleted from the registry.</param>
        /// <returns>Returns a bool stating whether deletion was successful or not.</returns>
        public bool DeleteRegistry(string sKeyName)
        {
            RegistryKey subkey = null;
            try
            {
                // Opens the key for writing and creates it if absent, even though the call only
                // deletes.
                subkey = this.baseRegistryKey.CreateSubKey(this.msKey);

                if (subkey == null)
                {
                    return true;
                }

                // DeleteValue throws for an absent value, so it is checked first. A value that is
                // already absent still counts as success.
                if (subkey.GetValue(sKeyName) != null)
                {
                    subkey.DeleteValue(sKeyName);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.Critical, MethodBase.GetCurrentMethod().Name, string.Format(DefineString.RegistryDeleteError, sKeyName), ex);
                return false;
            }
            finally
            {
                if (subkey != null)
                {
                    subkey.Close();
                    subkey.Dispose();
                }
            }
        }
        #endregion


        /// <summary>
        /// This writes under HKEY_LOCAL_MACHINE. Every exception, including a lack of access, is
        /// swallowed, so this method never throws.
        /// </summary>
        public void CheckOverlayRegistryEntries()
        {
            try
            {
                bool isUpdated = false;
                //check if registry keys exist for the overlay icons, if not create them
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\ShellIconOverlayIdentifiers");
                this.UpsertOverlayEntry(rk, DefineString.OverlayIconKey1, DefineString.OverlayIconGuid1, ref isUpdated);
                this.UpsertOverlayEntry(rk, DefineString.OverlayIconKey2, DefineString.OverlayIconGuid2, ref isUpdated);
                this.UpsertOverlayEntry(rk, DefineString.OverlayIconKey3, DefineString.OverlayIconGuid3, ref isUpdated);
                rk.Close();
                if (isUpdated)
                {
                    // Runs only when an overlay key was added, so Explorer is restarted to load
                    // the new handlers.
                    Process[] processes = Process.GetProcesses();
                    foreach (var p in processes)
                    {
                        try
                        {
                            // Matching on the lowercased path suffix accepts Explorer from any
                            // drive letter. MainModule throws for processes this one cannot
                            // inspect, and the inner catch skips those. The break means only the
                            // first match is killed.
                            if (p.MainModule.FileName.ToLower().EndsWith(":\\windows\\explorer.exe"))
                            {
                                p.Kill();
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            
                        }
                    }
                    //Start again
                    Process.Start("explorer", UtilsBase.msApplicationRootPath);
                }
            }
            catch (Exception)
            {
             }
        }

        /// <summary>
        /// Sets isUpdated only when the key is missing. The value of an existing key is neither
        /// compared nor overwritten.
        /// </summary>
        private void UpsertOverlayEntry(RegistryKey rk, string regKey, string regValue, ref bool isUpdated)
        {
            //Check if registry key exists if not create new
            RegistryKey subKey = rk.OpenSubKey(regKey);
            if (subKey == null)
            {
                Logger.Log(LoggingLevel.Info, MethodBase.GetCurrentMethod().Name, "Adding overlay icon registry entry for " + regKey);
                isUpdated = true;
                subKey = rk.CreateSubKey(regKey);
                // An empty name writes the key's default value.
                subKey.SetValue(string.Empty, regValue);
            }
            subKey.Close();
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
