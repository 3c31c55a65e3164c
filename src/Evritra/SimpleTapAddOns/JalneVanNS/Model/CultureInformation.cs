using System;
using System.IO;
using System.Xml;
using System.Reflection;
using Evritra.TVT.Core.Logging;

namespace Evritra.SimpleTapAddOns.JalneVanNS.Model
{
    /// <summary>
    /// The CultureInformation class retrieves Culture Information, BillBoard View Model
    /// </summary>
    public class CultureInformation
    {
        /// <summary>
        /// Fetch path from XML
        /// </summary>
        private const string PathExpression = "/ViewModels/ViewModel";
        /// <summary>
        /// The leading backslash is needed because this is appended right after the assembly name,
        /// with no separator.
        /// </summary>
        private const string ListviewModelMusicDat = @"\ListViewModelMusic.dat";

        /// <summary>
        /// The variable holding the list of nodes
        /// </summary>
        private XmlNodeList m_nodesList;

        /// <summary>
        /// Retrieve Culture Information given nodeName
        /// </summary>
        /// <param name="nodeName">Input Media Source</param>
        /// <returns>return Media source if everything OK otherwise return NULL</returns>
        public string RetrieveCultureInfo(string nodeName)
        {
            string url = string.Empty;

            try
            {
                // The result is an empty string, never null, when the key is absent or the lookup
                // throws.
                if (JalneVan_Impl.TileInfoCollection.Count > 0 &&
                    JalneVan_Impl.TileInfoCollection.ContainsKey(nodeName))
                {
                    // The stored value is an object and is turned into text with ToString.
                    url = JalneVan_Impl.TileInfoCollection[nodeName].ToString();
                }
            }
            catch (Exception exException)
            {
                CLog.writeException(exException.Message, exException.TargetSite.ToString(), exException);
            }

            return url;
        }

        /// <summary>
        /// Retrieving ViewModel List of nodes elements
        /// </summary>
        /// <returns>return view model list if everything OK otherwise return NULL</returns>
        public XmlNodeList RetrieveViewModelInfo()
        {
            // Create a new XmlDocument
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities named in the
            // file.
            xmldoc.XmlResolver = null;

            // Example: code base C:\App\AddIns\Lib\X.dll gives parent C:\App\AddIns\Lib, then
            // C:\App\AddIns, so the file is C:\App\AddIns\X\ListViewModelMusic.dat. A missing or
            // malformed file throws to the caller because this line is outside the try.
            xmldoc.Load(Path.GetDirectoryName(Directory.GetParent(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath).FullName) + "\\" + Assembly.GetExecutingAssembly().FullName.Split(',')[0] + ListviewModelMusicDat);

            try
            {
                // Selects every ViewModel element directly under the root ViewModels element.
                m_nodesList = xmldoc.SelectNodes(PathExpression);
            }
            catch (Exception exException)
            {
                CLog.writeException(exException.Message, exException.TargetSite.ToString(), exException);
            }

            xmldoc = null;

            // If the selection threw, this returns the list from an earlier call, or null on the
            // first call.
            return m_nodesList;
        }
    }
}
