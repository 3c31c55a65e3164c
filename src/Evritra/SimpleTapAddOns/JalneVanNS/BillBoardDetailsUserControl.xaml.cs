/*
 * Code-behind for a WPF control that hosts the WebBrowser named myBrowser. After each navigation
 * it hides script error dialogs: it uses reflection to reach the browser's underlying COM object
 * and sets its Silent property. When the control unloads, it deletes cookie files whose paths
 * contain "billboard" and then disposes the browser. A handler with the new-window event signature
 * marks every such request as handled.
 */
using System;
using System.Windows.Navigation;
using System.Windows.Controls;
using System.Windows;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using Evritra.TVT.Core.Logging;


namespace Evritra.SimpleTapAddOns.JalneVanNS
{
    public partial class BillBoardDetailsUserControl : UserControl
    {
        static readonly Guid SID_SWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
        [ComImport, Guid("6d5140c1-7436-11ce-8034-00aa006009fa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IServiceProvider
        {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            object QueryService(ref Guid guidService, ref Guid riid);
        }

        public BillBoardDetailsUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This to get rid of the script errors such as the JavaScript error message box that appears when  
        /// you press a button.
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="Hide"></param>
        private void HideScriptErrors(WebBrowser wb, bool Hide)
        {
            try
            {
                // _axIWebBrowser2 is a non-public field of the WPF WebBrowser that holds the
                // underlying ActiveX browser, so this lookup depends on that private name. If the
                // field or its value is absent, the early returns leave script errors as they
                // were.
                FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2",
                                       BindingFlags.Instance | BindingFlags.NonPublic);

                if (fiComWebBrowser == null) return;

                object objComWebBrowser = fiComWebBrowser.GetValue(wb);
                if (objComWebBrowser == null) return;

                // Sets the COM Silent property through late binding: true hides script error
                // dialogs, false lets them show again.
                objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null,
                                                        objComWebBrowser, new object[] { Hide });
            }
            catch (Exception ex)
            {

                // Any failure here is only logged, so navigation goes on.
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// https://msdn.microsoft.com/en-us/library/ms576361(v=vs.100).aspx - This is to hide the visibility of 
        /// JS error script error message on browser.
        /// </summary>
        private void myBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            // Runs after every completed navigation, so the setting is applied again each time a
            // page loads.
            HideScriptErrors(myBrowser, true);
        }

        private void wbEvents_NewWindow(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed)
        {
            // Setting Processed to true reports the new-window request as already handled.
            Processed = true;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Only the top level of the current user's Cookies folder is listed, not its
            // subfolders.
            string[] objCookieFiles = Directory.GetFiles(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Cookies));
            string[] objCookieFilter = { "billboard" };
            foreach (string file in objCookieFiles)
            {
                try
                {

                    foreach (string filter in objCookieFilter)
                    {
                        // Contains is case-sensitive and tests the whole path. The break stops at
                        // the first matching filter, so each file is deleted at most once.
                        if (file.Contains(filter))
                        {
                            // A failed delete, such as a file still in use, is logged below and
                            // the loop moves on to the next file.
                            System.IO.File.Delete(file);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {

                    //Cache file is in use
                    CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
                }

            }
            // The browser is disposed after the cookie loop, whatever deletions failed.
            myBrowser.Dispose();
        }
    }
}
