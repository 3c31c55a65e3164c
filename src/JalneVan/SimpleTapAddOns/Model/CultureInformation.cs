/*
 * Reads configuration for the music add-on. RetrieveCultureInfo looks a key up in the shared
 * JalneVan_Impl.TileInfoCollection and returns its text. It returns an empty string when the key
 * is absent or the lookup throws, and logs the error in that case. RetrieveViewModelInfo loads
 * ListViewModelMusic.dat and returns its /ViewModels/ViewModel nodes.
 */
using System;
using System.IO;
using System.Windows;
using clr = System.Reflection;
using Evritra.TVT.Core.Logging;
using System.Xml;
using JalneVan.SimpleTapAddOns.ViewModel;


namespace JalneVan.SimpleTapAddOns.Model
{
	public class CultureInformation
	{
		XmlDocument xdoc = new XmlDocument();

		/// <summary>
		/// Keeps the last node list read, which is what the catch path returns.
		/// </summary>
		XmlNodeList m_nodesList = null;

		public string RetrieveCultureInfo(string nodeName)
		{
			string nodeValue = string.Empty;
			try
			{
                if (JalneVan_Impl.TileInfoCollection.Count > 0 && JalneVan_Impl.TileInfoCollection.ContainsKey(nodeName))
                {
                    nodeValue = JalneVan_Impl.TileInfoCollection[nodeName].ToString();
                }
			}
			catch (Exception ex)
			{
				CLog.writeException("Unable to retrieve Culture Info", "JalneVan", (Exception)ex, 0L, (byte[])null, (System.Diagnostics.StackTrace)null);
			}
			return nodeValue;
		}

		public XmlNodeList RetrieveViewModelInfo()
		{
			XmlDocument xdoc = new XmlDocument();
			// The path is the parent of the assembly's folder plus a subfolder named after the
			// assembly's simple name; the load sits outside the try, so a missing or malformed
			// file throws to the caller unlogged.
			xdoc.Load(Path.GetDirectoryName(System.IO.Directory.GetParent(new Uri(clr.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath).FullName) + "\\" + clr.Assembly.GetExecutingAssembly().FullName.Split(',')[0] + "\\ListViewModelMusic.dat");
			try
			{
				string nodeString = "/ViewModels/ViewModel";
				m_nodesList = xdoc.SelectNodes(nodeString);
				return m_nodesList;
			}
			catch (Exception ex)
			{
				CLog.writeException("Unable to retrieve Culture Info", "JalneVan", (Exception)ex, 0L, (byte[])null, (System.Diagnostics.StackTrace)null);
			}
			return m_nodesList;
		}
	}
}
