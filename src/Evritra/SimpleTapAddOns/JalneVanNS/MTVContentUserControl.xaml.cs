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
    /// Instantiate a new MTV usercontrol.
    /// </summary>
    public partial class MTVContentUserControl : UserControl
    {
        /// <summary>
        /// Instantiate a new MTV usercontrol.
        /// </summary>
        public MTVContentUserControl()
        {
            // Builds the browser and wires the handlers named in the markup.
            InitializeComponent();
        }

        /// <summary>
        /// webbrowser control silent mode setting.
        /// </summary>
        /// <param name="wb">instance of webbrowser control.</param>
        /// <param name="Hide">Hide Script errors or not.</param>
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
        /// Browser Navigation handler.
        /// </summary>
        /// <param name="sender">Object of webbrowser control.</param>
        /// <param name="e">Eventhandler of webbrowser control.</param>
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
        /// Stores GUID of web browser control.
        /// </summary>      
        static readonly Guid SID_SWebBrowserApp = new Guid(ConstantUtility.StrWebBrowserGuid);

        /// <summary>
        /// Interface defines service providers for internet explorer.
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
        /// This method is called at the time of unloading of application.
        /// It deletes the cookie files which store session information at the time of browsing.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            //used for deleting cookie files which are used to store session cookies.

            //Storing the files of the cookie folder in files array.
            string[] files = System.IO.Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Cookies));
            //initializing strings which are to be deleted from all the cookies.
            string[] strdel = { ConstantUtility.StrMtv };
            // Every cookie file whose path contains the name in strdel is deleted, so any path
            // containing that short string matches.
            foreach (string strFile in files)
            {
                // A failure on one file is logged and the loop moves on to the next.
                try
                {
                    foreach (string strdelete in strdel)
                    {
                        // The match is case sensitive and applies to the whole path.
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
        /// <param name="URL">Contains requested URL for ad.</param>
        /// <param name="Flags">Contains flag value for new browser.</param>
        /// <param name="TargetFrameName">Contains browser window name.</param>
        /// <param name="PostData">Contains post URL data.</param>
        /// <param name="Headers">Contains Http URL headers.</param>
        /// <param name="Processed">Contains bool result.</param>
        private void wbEvents_NewWindow(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed)
        {
            // Marking the request as handled suppresses the popup window.
            Processed = true;
        }
    }
}
