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
    /// Create a instance of user control for eMusic Details and its events.
    /// </summary>
    public partial class EMusicDetailsUserControl : UserControl
    {        
        /// <summary>
        /// Create a instance of user control for eMusic.
        /// </summary>
        public EMusicDetailsUserControl()
        {
            // Builds the browser and wires Navigated, LoadCompleted and Unloaded from the markup,
            // so all handlers below depend on this call running first.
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
                // Reads the private COM browser field of the WPF WebBrowser by reflection, because
                // the Silent property is not exposed by the managed wrapper.
                System.Reflection.FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField(ConstantUtility.StrAxIWebBrowser2, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // The field lookup returns null if the framework has no field of that name, and
                // then nothing is changed.
                if (fiComWebBrowser != null)
                {
                    // The COM object is only created once the browser has started navigating, so
                    // this can be null before the first navigation.
                    object objComWebBrowser = fiComWebBrowser.GetValue(wb);

                    if (objComWebBrowser != null)
                    {
                        // Setting Silent to true suppresses script error dialogs for pages shown
                        // in this browser.
                        objComWebBrowser.GetType().InvokeMember(ConstantUtility.StrSilent, System.Reflection.BindingFlags.SetProperty, null, objComWebBrowser, new object[] { Hide });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any reflection or COM failure is logged and swallowed, so a failed attempt never
                // stops navigation.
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
            /// QueryService hands back a raw COM interface, so the result is marshalled as IUnknown
            /// and must be cast by the caller.
            /// </summary>
            [return: MarshalAs(UnmanagedType.IUnknown)]
            object QueryService(ref Guid guidService, ref Guid riid);
        }

        /// <summary>
        /// Clean all the used resources after unloading applcation.
        /// </summary>
        /// <param name="sender">Object of eMusic detailed user control.</param>
        /// <param name="e">Eventhandler of eMusic detailed user control.</param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            //used for deleting cookie files which are used to store session cookies.

            //Storing the files of the cookie folder in files array.
            string[] files = System.IO.Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Cookies));
            //initializing strings which are to be deleted from all the cookies.
            string[] strdel = { ConstantUtility.StrEmusic };
            // Every file in the user's cookie folder is checked, and a file is deleted only when
            // its full path contains one of the strings in strdel.
            foreach (string strFile in files)
            {
                // The try sits inside the loop so a locked or already removed file is logged and
                // the remaining files are still processed.
                try
                {
                    foreach (string strdelete in strdel)
                    {
                        // Contains is case sensitive, so a path holding the name in another letter
                        // case is kept.
                        if (strFile.Contains(strdelete))
                        {
                            System.IO.File.Delete(strFile);
                            // Stops checking further strings once the file is gone, so no second
                            // delete is tried on the same path.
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
        /// This method will be called when popup window is up.
        /// </summary>
        /// <param name="URL">Contains requested URL for ad.</param>
        /// <param name="Flags">Contains flag value for new browser.</param>
        /// <param name="TargetFrameName">Contains browser window name.</param>
        /// <param name="PostData">Contains post URL data.</param>
        /// <param name="Headers">Contains Http URL headers.</param>
        /// <param name="Processed">Contains bool result.</param>
        private void wbEvents_NewWindow(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed)
        {
            // Marking the request as handled stops the new popup window from opening.
            Processed = true;
        }
    }
}
