using System;
using System.Windows.Controls;
using Evritra.SimpleTapAddOns.JalneVanNS.Model;
using Evritra.TVT.Core.Logging;

namespace Evritra.SimpleTapAddOns.JalneVanNS.Helper
{
    /// <summary>
    /// Replaces the browser's own navigation-failure page with the tile's network message.
    /// </summary>
    public static class BrowserErrorPage
    {
        /// <summary>
        /// When the page that the browser loaded is its navigation-failure page, its body is replaced by
        /// the localized network message. The document is reached late-bound, without the mshtml interop.
        /// </summary>
        /// <param name="browser">Browser whose page has loaded</param>
        public static void ReplaceNavigationFailure(WebBrowser browser)
        {
            try
            {
                dynamic document = browser.Document;
                if (document != null &&
                    (document.getElementById(ConstantUtility.StrNavCancelContainer) != null ||
                    document.getElementById(ConstantUtility.StrCheckConnection) != null))
                {
                    document.body.innerHTML = ConstantUtility.StrHtmlInnerTextFirst +
                        new CultureInformation().RetrieveCultureInfo(ConstantUtility.StrNetConnectionMessage) +
                        ConstantUtility.StrHtmlInnerTextSecond;
                }
            }
            catch (Exception ex)
            {
                CLog.writeException(ex.Message, ex.TargetSite.ToString(), ex);
            }
        }
    }
}
