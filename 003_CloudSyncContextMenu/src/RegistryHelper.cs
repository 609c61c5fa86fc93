/*
 * Reads one named value from a fixed subkey of the current user's registry hive and returns it as
 * text, falling back to an empty string on failure.
 */
using Microsoft.Win32;
using System;
using System.Reflection;
using System.Text;

namespace CloudSyncContextMenu
{
    class RegistryHelper
    {
        public static string ReadRegistry(string sKeyName, RegistryValueKind valueKind)
        {                     
            RegistryKey currentUserKey = Registry.CurrentUser;
            // Opened read-only. A missing subkey returns before the try, so the finally block
            // never closes a null key.
            RegistryKey existingKey = currentUserKey.OpenSubKey(CloudSyncBase.DefineString.UIKey);
            if (existingKey == null)
            {
                return string.Empty;
            }

            try
            {
                if (valueKind == RegistryValueKind.Binary)
                {
                    // Binary data is decoded as UTF-8 text. A missing value gives string.Empty.
                    byte[] bytes = (byte[])existingKey.GetValue(sKeyName);
                    return bytes != null ? Encoding.UTF8.GetString(bytes) : string.Empty;
                }
                else
                {
                    // A value that is not a string throws InvalidCastException, which is logged
                    // below. A missing value returns null here, not string.Empty.
                    return (string)existingKey.GetValue(sKeyName);
                }
            }
            catch (Exception exception)
            {
                CloudSyncBase.Logger.Log(CloudSyncBase.LoggingLevel.Error, MethodInfo.GetCurrentMethod().Name, string.Format(CloudSyncBase.DefineString.m00029, sKeyName), exception);
                return string.Empty;
            }
            finally
            {
                existingKey.Close();
                currentUserKey.Close();
            }            
        }   
    }
}
