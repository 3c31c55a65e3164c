namespace Evritra.SimpleTapAddOns.JalneVanNS.Model
{
    /// <summary>
    /// Constant class is used to define different constant values which are used in the whole application.
    /// </summary>
    static class ConstantUtility
    {
        /// <summary>
        /// Value of string self is "self".
        /// </summary>
        public const string StrSelf = "self";

        /// <summary>
        /// Value of container for navigation cancel is "navCancelContainer".
        /// </summary>
        public const string StrNavCancelContainer = "navCancelContainer";

        /// <summary>
        /// Value of check connection string is "checkConnection".
        /// </summary>
        public const string StrCheckConnection = "checkConnection";

        /// <summary>
        /// Value of error body for navigation error is "Error Body".
        /// </summary>
        public const string StrErrorBody = "Error Body";

        /// <summary>
        /// Value of html innertext( first part ) for network message is "<html><body><br/><br/><br/><br/><br/><br/>".
        /// </summary>
        public const string StrHtmlInnerTextFirst = "<html><body><br/><br/><br/><br/><br/><br/>";

        /// <summary>
        /// Value of html innertext( second part ) for network message is "</body></html>".
        /// </summary>
        public const string StrHtmlInnerTextSecond = "</body></html>";

        /// <summary>
        /// Value of net connection messge is "NetConnectionMsg".
        /// </summary>
        public const string StrNetConnectionMessage = "NetConnectionMsg";

        /// <summary>
        /// Value of web browser GUID is "0002DF05-0000-0000-C000-000000000046".
        /// </summary>
        public const string StrWebBrowserGuid = "0002DF05-0000-0000-C000-000000000046";

        /// <summary>
        /// Value of service provider GUID is "6d5140c1-7436-11ce-8034-00aa006009fa".
        /// </summary>
        public const string StrServiceProviderGuid = "6d5140c1-7436-11ce-8034-00aa006009fa";

        /// <summary>
        /// Value of Billboard is "billboard".
        /// </summary>
        public const string StrBillboard = "billboard";

        /// <summary>
        /// Value of silent string is "Silent".
        /// </summary>
        public const string StrSilent = "Silent";

        /// <summary>
        /// Value of the WebBrowser's COM browser field name is "_axIWebBrowser2".
        /// </summary>
        public const string StrAxIWebBrowser2 = "_axIWebBrowser2";

        /// <summary>
        /// Value of string emusic is "emusic".
        /// </summary>  
        public const string StrEmusic = "emusic";

        /// <summary>
        /// Value of string livenation is "livenation".
        /// </summary>
        public const string StrLiveNation = "livenation";

        /// <summary>
        /// Value of string mtv is "mtv".
        /// </summary>
        public const string StrMtv = "mtv";
    }
}
