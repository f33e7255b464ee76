/*
 * Applies versioned SQL scripts to the databases of a partner setup. The public UpdateDb walks
 * each BFK set and updates its Koncern database and, when one is named, its SLS database, each in
 * its own try so that one failure does not stop the rest. CreateAllProcedure does the same for a
 * procedure database. Both paths connect as sa and read the stored version with GetDbVersion. They
 * collect script file names from UpdateConfig.xml with GetSqlScripts, then run every script and
 * SetDbVersion inside one transaction, rolling back if anything throws.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Xml;
using dk.talrenix.RalleMex.EvlalioCommon;

namespace dk.talrenix.RalleMex.EvlalioUpdateTool
{
	public class EvlalioDbUpdater
	{
		private const string c_DbVersionTable = "Version";
		private const string c_DbVersionTableColumn = "CurrentVersion";				// obsolate column
		private const string c_DbVersionTableColumn5 = "CurrentVersion5";
		private const string c_CurrentVersionElementName = "CurrentVersion";
		private const string c_KoncernDbElementName = "KoncernDb";
		private const string c_SLSDbElementName = "SLSDb";
		private const string c_ProcedureDbElementName = "ProcedureDb";
		/// <summary>
		/// The element names below are combined into XPath queries over UpdateConfig.xml, such as
		/// /UpdateConfig/KoncernDb/Update.
		/// </summary>
		private const string c_RootElementName = "UpdateConfig";
		private const string c_IntialFileElementName = "Initial";
		private const string c_AlwaysInstalledElementName = "AlwaysInstalled";
		private const string c_UpdateElementName = "Update";
		private const string c_FileElementName = "File";

		public Updater m_ParentUpdaterClass;

		public enum EvlalioDatabase
		{
			KONCERN_DB,
			SLS_DB,
			PROCEDURE
		}

		public EvlalioDbUpdater(ref Updater parentUpdaterClass) 
		{
			m_ParentUpdaterClass = parentUpdaterClass;
		}

		/// <summary>
		/// BFKSets is walked by index up to GetUpperBound, so an empty array does no work; an empty
		/// SLSDBname skips the SLS database for that set.
		/// </summary>
		public void UpdateDb(ConfigFile partnerDbSetup, string saPassword)
		{
			for (int i = 0; i <= partnerDbSetup.BFKSets.GetUpperBound(0); i++) 
			{
				try 
				{
					m_ParentUpdaterClass.RaiseLogEvent(string.Format("  Opdaterer Koncern-datasen '{0}' på SqlServer '{1}' for BFK '{2}'.", partnerDbSetup.BFKSets[i].KoncernDBname, partnerDbSetup.BFKSets[i].SQLserver, partnerDbSetup.BFKSets[i].ID));
					UpdateDb(EvlalioDatabase.KONCERN_DB, partnerDbSetup.BFKSets[i].SQLserver, partnerDbSetup.BFKSets[i].KoncernDBname, saPassword);
				} 
				catch (Exception e) 
				{
					m_ParentUpdaterClass.RaiseLogEvent(string.Format("FEJL: Koncern-datasen '{0}' på SqlServer '{1}' kunne ikke opdateres.", partnerDbSetup.BFKSets[i].KoncernDBname, partnerDbSetup.BFKSets[i].SQLserver));
					m_ParentUpdaterClass.RaiseLogEvent(e.ToString());
				}

				try 
				{
					if (partnerDbSetup.BFKSets[i].SLSDBname.Length > 0) 
					{
						m_ParentUpdaterClass.RaiseLogEvent(string.Format("  Opdaterer SLS-datasen '{0}' på SqlServer '{1}' for BFK '{2}'.", partnerDbSetup.BFKSets[i].SLSDBname, partnerDbSetup.BFKSets[i].SQLserver, partnerDbSetup.BFKSets[i].ID));
						UpdateDb(EvlalioDatabase.SLS_DB, partnerDbSetup.BFKSets[i].SQLserver, partnerDbSetup.BFKSets[i].SLSDBname, saPassword);
					}
				} 
				catch (Exception e1) 
				{
					m_ParentUpdaterClass.RaiseLogEvent(string.Format("FEJL: SLS-datasen '{0}' på SqlServer '{1}' kunne ikke opdateres.", partnerDbSetup.BFKSets[i].SLSDBname, partnerDbSetup.BFKSets[i].SQLserver));
					m_ParentUpdaterClass.RaiseLogEvent(e1.ToString());
				}

			}
		}

		private void UpdateDb(EvlalioDatabase databaseToUpdate, string sqlServerName, string databaseName, string saPassword)
		{
			IUpdateDataAccess oDbHelper = new SqlUpdateDataAccess();		
			ArrayList sqlScripts;
			string logText;
			VersionNo currentVersion = new VersionNo();
			VersionNo targetVersion = new VersionNo();

			try 
			{
				oDbHelper.OpenDBConnection(sqlServerName, databaseName,  "sa", saPassword);
			
				targetVersion.versionNo = UpdaterCommon.GetTargetVersion();
				currentVersion.versionNo = GetDbVersion(oDbHelper, databaseName);

				logText = string.Format("    Sql-Server '{0}', database '{1}': ", sqlServerName, databaseName);
				// Only the log text depends on these branches; the scripts still run in every
				// case, so AlwaysInstalled scripts are re-executed and the version rewritten even
				// when the database is already current.
				if (currentVersion >= targetVersion) 
				{
					m_ParentUpdaterClass.RaiseLogEvent(logText + "Databasen er allerede opdateret.");
				}
				else if (currentVersion.versionNo == "0")
				{
					m_ParentUpdaterClass.RaiseLogEvent(logText + "Versionen kunne ikke afgøres. Tabeller oprettes på ny.");
				}
				else if (targetVersion > currentVersion) 
				{
					m_ParentUpdaterClass.RaiseLogEvent(logText + string.Format("Nuværende version '{0}', opdateres til version '{1}'.",currentVersion.versionNo, targetVersion.versionNo));
				}

				sqlScripts = GetSqlScripts(databaseToUpdate, currentVersion.versionNo, targetVersion.versionNo);
				oDbHelper.BeginTransaction();
				for (int i = 0; i<sqlScripts.Count; i++)
				{
					RunSqlScript(oDbHelper,  sqlScripts[i].ToString(), databaseName);
				}
				// The version is written inside the same transaction as the scripts, so a failing
				// script also leaves the old version in place after rollback.
				SetDbVersion(oDbHelper, targetVersion.versionNo, databaseName);
				oDbHelper.CommitTransaction();

			}
			catch (Exception e)
			{
				// Errors are logged and swallowed here, so the public UpdateDb never sees them and
				// moves on to the next database.
				m_ParentUpdaterClass.RaiseLogEvent("FEJL: " + e.ToString());
				if (oDbHelper != null) 
				{
					oDbHelper.RollbackTransaction();
				}

			}
			finally
			{
				if (oDbHelper != null) 
				{ 
					oDbHelper.CloseDBConnection(); 
				}
			}
		}

		public void CreateAllProcedure(string sqlServerName, string procedureDB, string saPassword)
		{
			IUpdateDataAccess oDbHelper = new SqlUpdateDataAccess();		
			ArrayList sqlScripts;
			VersionNo currentVersion = new VersionNo();
			VersionNo targetVersion = new VersionNo();

			try 
			{
				oDbHelper.OpenDBConnection(sqlServerName, procedureDB,  "sa", saPassword);
			
				currentVersion.versionNo = GetDbVersion(oDbHelper, procedureDB);
				targetVersion.versionNo = UpdaterCommon.GetTargetVersion();

				// Same sequence as the private UpdateDb, using the PROCEDURE section of
				// UpdateConfig.xml and without the version-status log lines.
				sqlScripts = GetSqlScripts(EvlalioDatabase.PROCEDURE,  currentVersion.versionNo, targetVersion.versionNo);
				oDbHelper.BeginTransaction();
				for (int i = 0; i<sqlScripts.Count; i++)
				{
					RunSqlScript(oDbHelper,  sqlScripts[i].ToString(), procedureDB);
				}
				SetDbVersion(oDbHelper, targetVersion.versionNo, procedureDB);
				oDbHelper.CommitTransaction();
			}

			catch (Exception e)
			{
				m_ParentUpdaterClass.RaiseLogEvent("FEJL: " + e.ToString());
				if (oDbHelper != null) 
				{
					oDbHelper.RollbackTransaction();
				}
			}
			finally
			{
				if (oDbHelper != null) 
				{ 
					oDbHelper.CloseDBConnection(); 
				}
			}
		}


		/// <summary>
		/// Script names from UpdateConfig.xml are resolved against the working directory.
		/// Exceptions are not caught here; they pass to the caller, which rolls back the
		/// transaction.
		/// </summary>
		private void RunSqlScript(IUpdateDataAccess oDbHelper, string sqlScriptFileName, string databaseName)
		{
			string sqlScriptFilePath;
			StreamReader sr = null;
			StringBuilder commandString = new StringBuilder();


			sqlScriptFilePath =  Path.Combine(Environment.CurrentDirectory, sqlScriptFileName);

			m_ParentUpdaterClass.RaiseLogEvent(string.Format("    - opdaterer database '{0}' med SqlScript '{1}'.", databaseName, sqlScriptFilePath));

			try 
			{
				// skift til korrekt database, hvis den ikke er sat i scriptet
				oDbHelper.ExecuteCmd(string.Format("use [{0}]", QuoteIdentifier(databaseName)));

				// byg transaktionerne
				sr = new System.IO.StreamReader(sqlScriptFilePath,System.Text.Encoding.Default);
				while(sr.Peek()>=0) 
				{
					string strLine = sr.ReadLine();

					// A line ends the batch only if it is exactly "go" or begins with "go " in any
					// letter case, so a GO with leading spaces, a tab or a trailing semicolon
					// stays inside the batch text.
					if ((strLine.Length >= 3 && strLine.Substring(0,3).ToLower() == "go " ) || strLine.ToLower() == "go")
					{
						oDbHelper.ExecuteCmd(commandString.ToString());
						commandString = new StringBuilder();
					}
					else
					{
						commandString.Append(strLine);
						commandString.Append(Environment.NewLine);
                    }

				}
				// Text after the last GO, or a file with no GO at all, is sent as one final batch.
				if (commandString.Length > 0)
				{
					oDbHelper.ExecuteCmd(commandString.ToString());
				}
				// skift tilbage til udgangsdatabasen
				oDbHelper.ExecuteCmd(string.Format("use [{0}]", QuoteIdentifier(databaseName)));
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
				}
			}
		}

		/// <summary>
		/// Reads both the old integer column and the newer text column, each in its own try, so a
		/// missing table or column just leaves that value at zero.
		/// </summary>
		private string GetDbVersion(IUpdateDataAccess oDbHelper, string databaseName) 
		{
			int currentVersion=0;
			string currentVersion5 = "0";
			string currentVersion5nr = "0";

			// skift til korrekt database, hvis den ikke er sat i scriptet
			try 
			{
				oDbHelper.ExecuteCmd(string.Format("use [{0}]", QuoteIdentifier(databaseName)));
				currentVersion = System.Convert.ToInt32(oDbHelper.ExecuteScalar(string.Format("select [{0}] from [{1}]",c_DbVersionTableColumn, c_DbVersionTable)));
			}
			catch (Exception) 
			{
				// ingen tabel eller saerny°kolonne. -> version = 0 -> alle scripts afvikles
			}
			try 
			{
				oDbHelper.ExecuteCmd(string.Format("use [{0}]", QuoteIdentifier(databaseName)));
				currentVersion5 = oDbHelper.ExecuteScalar(string.Format("select [{0}] from [{1}]",c_DbVersionTableColumn5, c_DbVersionTable));
			}
			catch (Exception) 
			{
				// ingen tabel eller s¯rny¯kolonne. -> version = 0 -> alle scripts afvikles
			}
			currentVersion5 = currentVersion5.Trim();
			if (currentVersion5.Length <=0 )
			{
				currentVersion5 = "0";
			}
			// The two conditions together cover every case: a blank or "0" CurrentVersion5 falls
			// back to the integer column, otherwise CurrentVersion5 wins. For example, 7 and blank
			// give "7", 7 and "9" give "9", and neither column present gives "0", which
			// GetSqlScripts takes as a fresh database.
			if ((currentVersion == 0 && currentVersion5 == "0") || (currentVersion != 0 && currentVersion5 == "0"))
			{
				currentVersion5nr = currentVersion.ToString();
			}
			else if ((currentVersion == 0 && currentVersion5 != "0") || (currentVersion != 0 && currentVersion5 != "0"))
			{
			    currentVersion5nr = currentVersion5;
			}

			m_ParentUpdaterClass.RaiseLogEvent(string.Format("    Nuværende version: '{0}'", currentVersion5nr));
			return currentVersion5nr;
		}


		private void SetDbVersion(IUpdateDataAccess oDbHelper, string newVersionNumber, string databaseName) 
		{
			// skift til korrekt database, hvis den ikke er sat i scriptet
			oDbHelper.ExecuteCmd(string.Format("use [{0}]", QuoteIdentifier(databaseName)));
			// The UPDATE has no WHERE clause, so every row of the Version table receives the new
			// value, and a table with no rows stores nothing.
			oDbHelper.ExecuteCmd(string.Format("update [{0}] set [{1}]='{2}'",c_DbVersionTable, c_DbVersionTableColumn5, QuoteLiteral(newVersionNumber)));
		}

		private static string QuoteIdentifier(string name)
		{
			// Doubles closing brackets so a name can sit inside [ ]; for example a]b becomes a]]b.
			// Null is returned unchanged.
			return name == null ? name : name.Replace("]", "]]");
		}

		private static string QuoteLiteral(string value)
		{
			// Doubles single quotes for use inside a '...' literal: x'y becomes x''y. Null is
			// returned unchanged.
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// Builds the ordered file list in three parts. Initial files come first, only for version
		/// "0", followed by AlwaysInstalled files. Then, if the database is behind, come the files
		/// of each Update section whose version lies above current and at most target, in document
		/// order.
		/// </summary>
		private ArrayList GetSqlScripts(EvlalioDatabase databaseToUpdate, string currentVersion, string targetVersion)
		{
			ArrayList sqlScripts = new ArrayList();

			VersionNo currentVersionNo = new VersionNo(currentVersion);
			VersionNo targetVersionNo = new VersionNo(targetVersion);

			// Hvis den er afsat til 0, skal det anses som at alle scripts skal installeres.
			if (currentVersionNo.versionNo == "0") 
			{
				GetSqlScriptsFromConfigDocument(databaseToUpdate, c_IntialFileElementName, "0", ref sqlScripts);
			}
			GetSqlScriptsFromConfigDocument(databaseToUpdate, c_AlwaysInstalledElementName, "0", ref sqlScripts);

			// hvis den nuværende version er den samme som den nye, skal der ikke opdateres.
			if (currentVersionNo >= targetVersionNo) 
			{
				return sqlScripts;
			}

			VersionNo updateVersionNo = new VersionNo();

			foreach(XmlNode node in getUpdateNodes(databaseToUpdate)) 
			{
				updateVersionNo.versionNo = node.Attributes["version"].Value;
				if (updateVersionNo > currentVersionNo && updateVersionNo <= targetVersionNo)
				{
					m_ParentUpdaterClass.RaiseLogEvent(string.Format("    - opdateringsversion: '{0}'", updateVersionNo.versionNo));
					GetSqlScriptsFromConfigDocument(databaseToUpdate, c_UpdateElementName, updateVersionNo.versionNo, ref sqlScripts);
				}
			}

			return sqlScripts;
		}

		private void GetSqlScriptsFromConfigDocument(EvlalioDatabase databaseToUpdate, string sectionName, string versionNumber, ref ArrayList scriptArrayList)
		{
			string parentSection;
			string versionNumberQuery = "";
			string xpath;
			
			parentSection = this.GetParentSectionForDB(databaseToUpdate);
			// A version of "0" means no version filter. With KONCERN_DB, section Update and
			// version "4" the query is //KoncernDb/Update[@version='4']/File; with AlwaysInstalled
			// and "0" it is //KoncernDb/AlwaysInstalled/File.
			if (versionNumber != "0") 
			{
				versionNumberQuery = string.Format("[@version='{0}']", versionNumber);
			}
			// The // search finds the section anywhere in the document, while getUpdateNodes looks
			// only directly under the root. Two Update sections with the same version both match
			// here, so their files are added once for each such section visited.
			xpath = string.Format("//{0}/{1}{2}/{3}", parentSection, sectionName, versionNumberQuery, c_FileElementName);

			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			string UpdateConfigPath = Path.Combine(Environment.CurrentDirectory, UpdaterCommon.c_UpdateConfigDocumentName);       // where the version table are
			xmldoc.Load( UpdateConfigPath);
			XmlNodeList actionNodes = xmldoc.SelectNodes(xpath);
			for (int i=0; i < actionNodes.Count; i++) 
			{
				// Each File element's text is the script file name that RunSqlScript later
				// resolves against the working directory.
				scriptArrayList.Add(actionNodes[i].InnerText);	
			}
		}

		private XmlNodeList getUpdateNodes(EvlalioDatabase databaseToUpdate)
		{
			string xpath;

			string parentSection = this.GetParentSectionForDB(databaseToUpdate);
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			xpath = string.Format("/{0}/{1}/{2}", c_RootElementName,  parentSection, c_UpdateElementName);
			string UpdateConfigPath = Path.Combine(Environment.CurrentDirectory, UpdaterCommon.c_UpdateConfigDocumentName); 
			xmldoc.Load( UpdateConfigPath);
			return xmldoc.SelectNodes(xpath);
		}

		private string GetParentSectionForDB(EvlalioDatabase databaseToUpdate)
		{
			string parentSection = string.Empty;

			switch (databaseToUpdate)
			{
				case EvlalioDatabase.KONCERN_DB:
					parentSection = c_KoncernDbElementName;
					break;
				case EvlalioDatabase.SLS_DB:
					parentSection = c_SLSDbElementName;
					break;
				case EvlalioDatabase.PROCEDURE:
					parentSection = c_ProcedureDbElementName;
					break;
				default:
					// Reached only by an enum value outside the three defined members, for example
					// one cast from an integer.
					throw new ArgumentOutOfRangeException("databaseToUpdate", "Databasetype not implemented.");
			}
			return parentSection;
		}

	}
}
