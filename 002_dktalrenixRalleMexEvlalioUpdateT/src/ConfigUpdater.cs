/*
 * Raises a partner config.xml to the tool's target version using the Replace, Insert and Delete
 * actions listed under ConfigFile in UpdateConfig.xml. Update reads the file's version attribute
 * and counts a missing one as "0". It then applies only actions whose version lies above that
 * value and at most the target. The three kinds run in that order on one in-memory document, so
 * each stage sees the earlier changes, and the file is saved once at the end.
 */
using System;
using System.IO;
using System.Xml;
using dk.talrenix.RalleMex.EvlalioCommon;

namespace dk.talrenix.RalleMex.EvlalioUpdateTool
{
	/// <summary>
	/// Bruges til at opdatere config-filen til en ny version.
	/// </summary>
	public class ConfigUpdater
	{
		private Updater m_ParentUpdaterClass;
		private VersionNo cCurrentVersion = new VersionNo();
		private VersionNo cTargetVersion = new VersionNo();

		// Constructor

		public ConfigUpdater(ref Updater parentUpdaterClass) 
		{
			m_ParentUpdaterClass = parentUpdaterClass;
		}

		public void Update(string configfile)
		{
			cTargetVersion.versionNo = UpdaterCommon.GetTargetVersion();

			XmlDocument configXml = new XmlDocument();
			configXml.XmlResolver = null;
			configXml.Load(configfile);
			XmlAttribute currentVersionAttribute = configXml.DocumentElement.Attributes["version"];
			// A file without a version attribute counts as version "0", so every action up to the
			// target is applied to it.
			cCurrentVersion.versionNo = currentVersionAttribute != null ? currentVersionAttribute.Value : "0";

			m_ParentUpdaterClass.RaiseLogEvent(string.Format("  Opdaterer config-fil '{0}' fra version '{1}' til version '{2}'.", configfile, cCurrentVersion.versionNo, cTargetVersion.versionNo));

			XmlAttribute newVersionAttribute;
			// With no attribute, the target version is added and processing continues; with an
			// attribute at or above the target the method returns before Save, leaving the file
			// untouched.
			if (configXml.DocumentElement.Attributes["version"] == null)
			{
				newVersionAttribute = configXml.CreateAttribute("version");
				newVersionAttribute.Value = cTargetVersion.versionNo;
				configXml.DocumentElement.Attributes.Append(newVersionAttribute);
			}
			else if (cCurrentVersion >= cTargetVersion)
			{
				return; // der sker intet ved config-filen, selvom databasen skal opdateres
			}
			else
			{
				configXml.DocumentElement.Attributes["version"].Value = cTargetVersion.versionNo;
			}

			///////////////////////
			// Foretag replace
			///////////////////////
			VersionNo replaceVersion = new VersionNo();	
			string xpath;
			XmlNode actionNode;
			// An action runs only when current < its version <= target, as in the insert and
			// delete loops: one equal to the stored version was applied by an earlier run and is
			// skipped, one equal to the target is applied.
			foreach (XmlNode replaceNode in getReplaceActions())
			{
				xpath = replaceNode.Attributes["xpath"].Value;
				replaceVersion.versionNo = replaceNode.Attributes["version"].Value;

				if (replaceVersion > cCurrentVersion && replaceVersion <= cTargetVersion)
				{
					m_ParentUpdaterClass.RaiseLogEvent(string.Format("  - replace: updateVersion='{0}'  action='{1}'.", replaceVersion.versionNo, xpath));
					// Only the first node matched by the XPath gets the action's inner XML as its
					// content; an XPath that matches nothing is skipped silently.
					actionNode = configXml.SelectSingleNode(xpath);
					if (actionNode != null )
					{
						actionNode.InnerXml = replaceNode.InnerXml;
					}
				}					
			}


			///////////////////////
			// Foretag insert
			///////////////////////
			VersionNo insertVersion = new VersionNo();	
			string exists_xpath;
			string overwrite;
			XmlNodeList actionNodes;
			XmlNode insertAtNode;
			XmlNodeList insertAtNodes;

			foreach (XmlNode insertNode in getInsertActions())
			{
				// The exists-xpath, overwrite and version attributes are read before any check, so
				// every Insert entry must carry all of them or the NullReferenceException ends the
				// whole update without saving.
				xpath = insertNode.Attributes["xpath"].Value;
				exists_xpath = insertNode.Attributes["exists-xpath"].Value;
				overwrite = insertNode.Attributes["overwrite"].Value;
				insertVersion.versionNo = insertNode.Attributes["version"].Value;

				insertAtNodes = configXml.SelectNodes(xpath);
			
				if (insertAtNodes.Count > 0)
				{
					// kun hvis der er en Node hvorpå, der kan indsættes
					if (insertVersion > cCurrentVersion && insertVersion <= cTargetVersion)
					{
						m_ParentUpdaterClass.RaiseLogEvent(string.Format("  - insert: insertVersion='{0}'  action='{1}' exists_xpath='{2}' overwrite='{3}'.", insertVersion.versionNo, xpath, exists_xpath, overwrite));
						for (int i=0; i < insertAtNodes.Count; i++)
						{
							insertAtNode = insertAtNodes[i];
							// exists-xpath is evaluated relative to each insert point; when it
							// matches, content is added only if overwrite is "true" in any letter
							// case, otherwise that insert point is left as it is.
							if (insertAtNode.SelectSingleNode(insertNode.Attributes["exists-xpath"].Value) != null)
							{
								if (insertNode.Attributes["overwrite"].Value.ToLower() == "true")
								{
									// The matched node is removed before appending so the block is
									// not duplicated; RemoveChild accepts only a direct child, so
									// exists-xpath must select one.
									insertAtNode.RemoveChild(insertAtNode.SelectSingleNode(insertNode.Attributes["exists-xpath"].Value));
									insertAtNode.InnerXml = insertAtNode.InnerXml + insertNode.InnerXml;
								}
							}
							else 
							{
								insertAtNode.InnerXml = insertAtNode.InnerXml + insertNode.InnerXml;
							}
						}
					}
				}
			}

			///////////////////////
			// Foretag delete 
			///////////////////////
			VersionNo deleteVersion = new VersionNo();	
			foreach (XmlNode deleteNode in getDeleteActions())
			{
				xpath = deleteNode.Attributes["xpath"].Value;
				deleteVersion.versionNo = deleteNode.Attributes["version"].Value;

				if (deleteVersion > cCurrentVersion && deleteVersion <= cTargetVersion)
				{
					// Every matched node is removed from its own parent; a removal that throws,
					// such as for a node whose ParentNode is null, is logged and the loop moves
					// on.
					actionNodes = configXml.SelectNodes(xpath);
					for (int i=0; i < actionNodes.Count; i++)
					{
						XmlNode nodeToDelete = actionNodes[i];
						try 
						{
							actionNodes[i].ParentNode.RemoveChild(nodeToDelete);
							m_ParentUpdaterClass.RaiseLogEvent(string.Format("  - delete: deleteVersion='{0}'  Node='{1}'.", deleteVersion.ToString(), nodeToDelete.Name));
						} 
						catch 
						{
							m_ParentUpdaterClass.RaiseLogEvent(string.Format("  - delete: Fejl ved sletning:  deleteVersion='{0}'  Node='{1}'.", deleteVersion.ToString(), nodeToDelete.Name));
						}
					}
				}
			}


		
			// Reached only when the version was raised, so the new version attribute and all
			// changes overwrite the original file.
			configXml.Save(configfile);
		}

		/// <summary>
		/// Each call reloads UpdateConfig.xml from the working directory and returns the entries in
		/// document order, which sets the order the actions run in.
		/// </summary>
		public XmlNodeList getReplaceActions()
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			string UpdateConfigPath = Path.Combine(Environment.CurrentDirectory, UpdaterCommon.c_UpdateConfigDocumentName);       // where the version table are
			xmldoc.Load( UpdateConfigPath);
			return xmldoc.SelectNodes("/UpdateConfig/ConfigFile/Replace");
		}

		public XmlNodeList getDeleteActions()
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			string UpdateConfigPath = Path.Combine(Environment.CurrentDirectory, UpdaterCommon.c_UpdateConfigDocumentName);       // where the version table are
			xmldoc.Load( UpdateConfigPath);
			return xmldoc.SelectNodes("/UpdateConfig/ConfigFile/Delete");
		}

		public XmlNodeList getInsertActions()
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			string UpdateConfigPath = Path.Combine(Environment.CurrentDirectory, UpdaterCommon.c_UpdateConfigDocumentName);       // where the version table are
			xmldoc.Load( UpdateConfigPath);
			return xmldoc.SelectNodes("/UpdateConfig/ConfigFile/Insert");
		}



	}
}
