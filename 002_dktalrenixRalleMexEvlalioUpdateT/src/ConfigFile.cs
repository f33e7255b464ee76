/*
 * Reads a partner folder's XML configuration into one BFKSet per BFK_ID child of the root element,
 * in document order. The constructor does all the reading, so BFKSets is complete once it returns.
 */
using System.IO;
using System.Xml;

namespace dk.talrenix.RalleMex.EvlalioCommon
{
	/// <summary>
	/// The database setup of a partner folder: one BFKSet per BFK_ID element under the root of
	/// its configuration file.
	/// </summary>
	public class ConfigFile
	{
		public BFKSet[] BFKSets;

		public ConfigFile(string folder, string fileName)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities that the file
			// names.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(Path.Combine(folder, fileName));
			XmlNodeList bfkNodes = xmlDoc.SelectNodes("/*/BFK_ID");
			BFKSets = new BFKSet[bfkNodes.Count];
			for (int i = 0; i < bfkNodes.Count; i++)
			{
				BFKSets[i] = new BFKSet();
				BFKSets[i].ID = ChildText(bfkNodes[i], "ID");
				BFKSets[i].SQLserver = ChildText(bfkNodes[i], "SQLserver");
				BFKSets[i].KoncernDBname = ChildText(bfkNodes[i], "KoncernDBname");
				BFKSets[i].SLSDBname = ChildText(bfkNodes[i], "SLSDBname");
			}
		}

		private static string ChildText(XmlNode node, string name)
		{
			XmlNode child = node.SelectSingleNode(name);
			// A missing child gives an empty string rather than null. If several children share
			// the name, SelectSingleNode takes the first.
			return child == null ? string.Empty : child.InnerText;
		}

		public class BFKSet
		{
			public string ID;
			public string SQLserver;
			public string KoncernDBname;
			public string SLSDBname;
		}
	}
}
