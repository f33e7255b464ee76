/*
 * Names the update definition file and reads the target version from the first CurrentVersion
 * element found anywhere in it, reloading the file from the working directory on every call.
 */
using System;
using System.Xml;
using System.IO;

namespace dk.talrenix.RalleMex.EvlalioUpdateTool
{
	public class UpdaterCommon
	{
		public UpdaterCommon()
		{
		}

		public const string c_UpdateConfigDocumentName = "UpdateConfig.xml";

		public static string GetTargetVersion() 
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(Path.Combine(Environment.CurrentDirectory, c_UpdateConfigDocumentName));
			XmlNode currentVersionNode = xmlDoc.SelectSingleNode("//CurrentVersion");
			return currentVersionNode.InnerText;
		}

	}
}
