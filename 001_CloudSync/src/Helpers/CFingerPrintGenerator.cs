using CloudSyncBase;
using System;
using System.Reflection;
using System.Text;
using System.Management;
using System.Security.Cryptography;
using System.Threading;

namespace CloudSync.Helpers
{
    /// <summary>
    /// Builds a machine fingerprint from WMI properties of the CPU, BIOS and baseboard, hashed with
    /// SHA256 so the raw hardware values are not exposed.
    /// </summary>
    class CFingerPrintGenerator
    {
        #region Publishable methods

        /// <summary>
        /// This method generates hardware fingerprint for the system.
        /// </summary>
        /// <returns>
        /// Returns machine fingerprint string value.
        /// If any exception occurs while processing hardware and software information, returns empty value.
        /// </returns>
        public static string GenerateFingerPrint()
        {
            string sFingerPrint = string.Empty;
            
            // Any WMI or hashing failure leaves the result empty, so callers get an empty string
            // instead of an exception. A thread abort returns it without logging.
            try
            {
                // combining multiple hardware and software details, computing SHA256 hash value and then converted to hexvalue
                string txtCPU = Convert.ToString("CPU >> " + cpuId() + "\nBIOS >> " + biosId() + "\nBASE >> " + baseId());

                SHA256 sha256 = System.Security.Cryptography.SHA256.Create();
			    // ASCII encoding turns every non-ASCII character in a WMI value into '?', so such
			    // characters do not tell machines apart.
			    ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
			    byte[] bytes = encoding.GetBytes(txtCPU);
                // SHA256 gives 32 bytes, which become 64 hex digits in 8 groups of 8, joined by 7
                // dashes: 71 characters in all.
                sFingerPrint = GetHexString(sha256.ComputeHash(bytes));
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception exp)
            {
                Logger.Log(LoggingLevel.Error, MethodBase.GetCurrentMethod().Name, string.Empty, exp);
            }

            return sFingerPrint;
        }

        #endregion

        #region private methods

        /// <summary>
        /// This method converts the Byte array to hex value.
        /// </summary>
        /// <returns>Returns Hex converted string</returns>
        private static string GetHexString(byte[] btBaseHardwareInfo)
        {
            string sHexValue = string.Empty;
            for (int i = 0; i <= btBaseHardwareInfo.Length - 1; i++)
            {
                sHexValue += string.Format("{0:X2}", btBaseHardwareInfo[i]);
                // A dash goes after every fourth byte except the last, so eight bytes give
                // "AABBCCDD-EEFF0011" with no trailing dash.
                if (i % 4 == 3 && i < btBaseHardwareInfo.Length - 1)
                {
                    sHexValue += "-";
                }
            }
            return sHexValue;
        }

        /// <summary>
        /// This process retrieves CPU unique id.
        /// If CPU unique Id is not available, CPU details will be retrieved from other WMI properties.
        /// </summary>
        /// <returns>Returns a string that represents CPu details.</returns>
        private static string cpuId()
        {
            // Uses first CPU identifier available in order of preference
            // Don't get all identifiers, as it is very time consuming
            string sRetVal = identifier("Win32_Processor", "UniqueId");
            // Fallback order is UniqueId, ProcessorId, Name, Manufacturer. Changing it changes the
            // fingerprint of existing machines.
            if (string.IsNullOrEmpty(sRetVal))
            {
                sRetVal = identifier("Win32_Processor", "ProcessorId");
                if (string.IsNullOrEmpty(sRetVal))
                {
                    sRetVal = identifier("Win32_Processor", "Name");
                    if (string.IsNullOrEmpty(sRetVal))
                    {
                        sRetVal = identifier("Win32_Processor", "Manufacturer");
                    }

                    // The clock speed is appended only when both UniqueId and ProcessorId are
                    // empty, to make Name or Manufacturer more specific.
                    sRetVal += identifier("Win32_Processor", "MaxClockSpeed");
                }
            }

            return sRetVal;
        }

        /// <summary>
        /// This process retrieves the required hardware information with WMI class.
        /// </summary>
        /// <returns>Returns a hwe string that represents the retrieved hardware information with WMI class.</returns>
        private static string identifier(string sWmiClass, string sWmiProperty)
        {
            string sRetVal = "";
            ManagementClass managementClass = new ManagementClass(sWmiClass);
            ManagementObjectCollection moCollection = managementClass.GetInstances();
            // Only the first instance whose property reads without throwing is used. A null
            // property throws on ToString, and the next instance is tried. The result is empty
            // when no instance has the value.
            foreach (ManagementObject moObject in moCollection)
            {
                if (string.IsNullOrEmpty(sRetVal))
                {
                    //Get only the first CPU's ID
                    try
                    {
                        sRetVal = moObject[sWmiProperty].ToString();
                        break;
                    }
                    catch { }
                }
            }

            return sRetVal;
        }

        /// <summary>
        /// This process retrieves the BIOS information.
        /// </summary>
        /// <returns>Returns a string that represents the BIOS information.</returns>
        private static string biosId()
        {
            // Values are joined without separators, in a fixed order. Adding, removing or
            // reordering properties changes every fingerprint.
            return Convert.ToString(identifier("Win32_BIOS", "Manufacturer") + identifier("Win32_BIOS", "SMBIOSBIOSVersion") + identifier("Win32_BIOS", "IdentificationCode") + identifier("Win32_BIOS", "SerialNumber") + identifier("Win32_BIOS", "ReleaseDate") + identifier("Win32_BIOS", "Version"));
        }

        /// <summary>
        /// This process retrieves the Base information.
        /// </summary>
        /// <returns>Returns a string that represents the Base information.</returns>
        private static string baseId()
        {
            return Convert.ToString(identifier("Win32_BaseBoard", "Model") + identifier("Win32_BaseBoard", "Manufacturer") + identifier("Win32_BaseBoard", "Name") + identifier("Win32_BaseBoard", "SerialNumber"));
        }

        #endregion
    }
}
