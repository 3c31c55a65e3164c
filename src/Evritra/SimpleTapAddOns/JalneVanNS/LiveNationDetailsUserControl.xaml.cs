using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.SimpleTapAddOns.JalneVanNS.Helper;
using System.Resources;
using System.Runtime.InteropServices;
using Evritra.TVT.Core.Logging;

namespace Evritra.SimpleTapAddOns.JalneVanNS
{
    /// <summary>
    /// It is Used to create an instance of Live Nation User Control and its events.
    /// </summary>
    public partial class LiveNationDetailsUserControl : UserControl
    {
        /// <summary>
        /// It is Used to create an instance of Live Nation User Control.
        /// </summary>
        public LiveNationDetailsUserControl()
        {
            // Builds the browser and wires the handlers named in the markup.
            InitializeComponent();
        }

        /// <summary>
        /// Used to set, whether Script error to be shown or to be hide.
        /// </summary>
        /// <param name="wb">WebBrowser.</param>
        /// <param name="Hide">ScriptErrors will shown if "false" passed. ScriptError will be hide
        /// if true passed.</param>
        private void HideScriptErrors(WebBrowser wb, bool Hide)
        {
            try
            {
                // Reads the private COM browser field of the WPF WebBrowser, since Silent is not
                // exposed by the managed wrapper.
                System.Reflection.FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField(ConstantUtility.StrAxIWebBrowser2, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // A missing field leaves script errors in their default state.
                if (fiComWebBrowser != null)
                {
                    // The COM object exists only after navigation has begun, so a null here is
                    // expected early on.
                    object objComWebBrowser = fiComWebBrowser.GetValue(wb);

                    if (objComWebBrowser != null)
                    {
                        // Setting Silent to true keeps script error dialogs from appearing.
                        objComWebBrowser.GetType().InvokeMember(ConstantUtility.StrSilent, System.Reflection.BindingFlags.SetProperty, null, objComWebBrowser, new object[] { Hide });
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed so navigation carries on.
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }

        /// <summary>
        /// Hide ScriptError.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Navigation event of webbrowser.</param>
        private void myBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            //Used to hide the script error.
            HideScriptErrors(myBrowser, true);
        }

        /// <summary>
        /// Shows the network message in place of the browser's navigation-failure page.
        /// </summary>
        /// <param name="sender">Object of webbrowser control.</param>
        /// <param name="e">Navigation event of webbrowser.</param>
        private void myBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            BrowserErrorPage.ReplaceNavigationFailure(myBrowser);
        }

        /// <summary>
        /// Used to hold the GUID of web browser.
        /// </summary>      
        static readonly Guid SID_SWebBrowserApp = new Guid(ConstantUtility.StrWebBrowserGuid);

        /// <summary>
        /// The function to provide service for defining internet explorer components.
        /// </summary>
        [ComImport, Guid(ConstantUtility.StrServiceProviderGuid), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IServiceProvider
        {
            /// <summary>
            /// The returned interface is marshalled as IUnknown and must be cast by the caller.
            /// </summary>
            [return: MarshalAs(UnmanagedType.IUnknown)]
            object QueryService(ref Guid guidService, ref Guid riid);
        }

        /// <summary>
        /// Delete  cookies which are used to store user details.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Events.</param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            //used for deleting cookie files which are used to store session cookies.

            //Storing the files of the cookie folder in files array.
            string[] files = System.IO.Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Cookies));
            //initializing strings which are to be deleted from all the cookies.
            string[] strdel = { ConstantUtility.StrLiveNation };
            // Every cookie file whose path contains the name in strdel is deleted.
            foreach (string strFile in files)
            {
                // A failure on one file is logged and the loop moves on to the next.
                try
                {
                    foreach (string strdelete in strdel)
                    {
                        // The match is case sensitive and applies to the whole path, folder names
                        // included.
                        if (strFile.Contains(strdelete))
                        {
                            System.IO.File.Delete(strFile);
                            // No further strings are checked once the file is deleted.
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
                }
                
            }        

            //Clear resources of Web-Browser.
            myBrowser.Dispose();
        }

        /// <summary>
        /// This function will be called when popup window is up.
        /// </summary>
        /// <param name="URL">Requested URL.</param>
        /// <param name="Flags">Flags.</param>
        /// <param name="TargetFrameName">Target frame name.</param>
        /// <param name="PostData">PostDatat.</param>
        /// <param name="Headers">Headers.</param>
        /// <param name="Processed">Processed.</param>
        private void wbEvents_NewWindow(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed)
        {
            // Marking the request as handled suppresses the popup window.
            Processed = true;
        }
    }
}
