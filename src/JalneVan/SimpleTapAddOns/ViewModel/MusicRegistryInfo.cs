/*
 * Reads Internet Explorer's localized launch string from the registry. GetIELaunchPath passes its
 * key path to GetIERegistryKey against the local-machine root. It then keeps the text before the
 * first comma with every '@' removed. GetIERegistryKey opens the subkey and looks for a value
 * named LocalizedString, matching the name case-insensitively. It returns that value as text, or
 * an empty string when the key or the value is missing or an error is logged.
 */
using System;

using Microsoft.Win32;

using Evritra.TVT.Core.Logging;
using System.Windows;
using System.IO;
using Evritra.SimpleTapAddOns.Properties;
using JalneVan.SimpleTapAddOns;

namespace JalneVan.SimpleTapAddOns.ViewModel
{
    public class MusicRegistryInfo
    {
        private string m_IELaunchPath = string.Empty;

        public string GetIELaunchPath(string IELaunchPath)
        {
            try
            {
                // Kept in a field so the last requested path stays on the instance after the call.
                m_IELaunchPath = IELaunchPath;
               
                RegistryKey[] RegKeys = { Registry.LocalMachine, Registry.CurrentUser };
                String sIE = GetIERegistryKey(RegKeys[0], m_IELaunchPath);
                if (sIE.Length > 0)
                {
                    // For a stored value such as "@a.dll,-5", splitting at commas and dropping '@'
                    // gives "a.dll"; a value with no comma is returned whole, minus any '@'.
                    string[] s = sIE.Split(',');
                    return s[0].Replace("@", "");
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception exception)
            {
                CLog.writeException(" Unable To find IE Path", "Music Tile", (Exception)exception, 0L, (byte[])null, (System.Diagnostics.StackTrace)null);
            }
            return string.Empty;

        }

        private static bool CheckValueNameExists(string[] valueNames, string valueName)
        {
            foreach (string name in valueNames)
            {
                // Both sides are upper-cased with invariant rules, so "localizedstring" also
                // matches.
                if (name.ToUpperInvariant() == valueName.ToUpperInvariant())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Static, so every instance and caller shares it, and it keeps referring to the last
        /// opened key after that key is closed.
        /// </summary>
        private static RegistryKey m_currentRegistryKey;
        /// <summary>
        /// Returns the LocalizedString value of root\keyPath, or an empty string when the key or
        /// that value is missing. Closes root and the opened key on every path that does not throw.
        /// </summary>
        public static string GetIERegistryKey(RegistryKey root, string keyPath)
        {
            try
            {
                RegistryKey regKey = root.OpenSubKey(keyPath);
                if (regKey != null)
                {
                    m_currentRegistryKey = regKey;

                    string[] valueName = m_currentRegistryKey.GetValueNames();
                    if (valueName.Length > 0)
                    {
                        // Each pass checks the whole key for LocalizedString rather than the
                        // current name, so the first pass settles the result for any key that has
                        // values.
                        foreach (string lnkValue in valueName)
                        {
                            if (CheckValueNameExists(m_currentRegistryKey.GetValueNames(), "LocalizedString"))
                            {
                                // ToString turns whatever data type the value holds into text
                                // before both keys are closed.
                                string lnkPath = m_currentRegistryKey.GetValue("LocalizedString").ToString();
                                regKey.Close();
                                root.Close();
                                return lnkPath;
                            }
                        }
                    }
                    else
                    {
                        regKey.Close();
                        root.Close();
                        return string.Empty;
                    }
                    // Reached when values exist but none is named LocalizedString; root is then
                    // closed below, as on the path where the subkey does not exist.
                    regKey.Close();

                }
                root.Close();
                return string.Empty;

            }
            catch (Exception ex)
            {
                CLog.writeException("Unable to find register keys for Internet Explorer", "OpenSubKey", (System.Exception)ex, 0L, (byte[])null, (System.Diagnostics.StackTrace)null);
            }
            return string.Empty;
        }
    }
}
