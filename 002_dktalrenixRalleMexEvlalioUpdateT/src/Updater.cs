/*
 * Drives the update of every partner catalog below a base directory, where a catalog is any
 * directory holding config.xml other than one named Template. UpdatePartnerCatalog runs four
 * stages in order, each in its own try so a failure is logged and the next stage still runs. It
 * copies the program files listed in UpdateConfig.xml and the *.cmd files from the Template folder
 * under the working directory, updates each catalog's databases, and finally raises each
 * config.xml to the target version through ConfigUpdater. All messages go through LogEvent, which
 * ConfigUpdater and EvlalioDbUpdater reach via RaiseLogEvent. A handler must be attached first
 * because the event is raised without a null check.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using dk.talrenix.RalleMex.EvlalioCommon;

namespace dk.talrenix.RalleMex.EvlalioUpdateTool
{
	public class Updater
	{
		private const string c_ConfigFileName = "config.xml";
		private const string c_TemplateCatalogSuffix = "Template";
		/// <summary>
		/// Relative to the working directory, so the tool must be started from the folder that
		/// holds the Template catalog.
		/// </summary>
		private const string c_TemplateCatalogPath = "PartnerAftaler\\Template";
		public delegate void LogMessage(string textToLog);
		public event LogMessage LogEvent;

		public Updater()
		{
		}

		public void UpdatePartnerCatalog(string baseDirectoryPath, string saPassword )
		{
			try
			{
				UpdateInvokerFiles(baseDirectoryPath);
			}
			catch (Exception e)
			{
				LogEvent("FEJL: Der opstod en fejl under opdatering af RalleMex.exe.");
				LogEvent(e.ToString());
			}

			try
			{
				UpdateInvokerSupportFiles(baseDirectoryPath);
			} 
			catch (Exception e)
			{
				LogEvent("FEJL: Der opstod en fejl under opdatering af RalleMex support filer.");
				LogEvent(e.ToString());
			}

			try
			{
				UpdateDatabases(baseDirectoryPath, saPassword);
			} 
			catch (Exception e)
			{
				LogEvent("FEJL: Der opstod en fejl under opdatering af databaserne.");
				LogEvent(e.ToString());
			}

			try
			{
				UpdateConfigFiles(baseDirectoryPath);
			} 
			catch (Exception e)
			{
				LogEvent("FEJL: Der opstod en fejl under opdatering af config filen.");
				LogEvent(e.ToString());
			}
		}


		public void UpdateInvokerFiles(string baseDirectoryPath)
		{
			string[] partnerDirectories;
			string targetFilePath ="";
			FileAttributes tfa;
			List<string> progfileNames = new List<string>();

			partnerDirectories = GetPartnerDirectories(baseDirectoryPath, true);
			progfileNames = GetProgramFiles(true);

			// opdater partnerkatalogerne med de nye programmer
			LogEvent("Opdaterer RalleMex program filer.");
			for (int i=0; i <= partnerDirectories.GetUpperBound(0); i++) 
			{
				foreach(string progFilePath in progfileNames) 
				{
					try 
					{
						targetFilePath = Path.Combine(partnerDirectories[i], Path.GetFileName(progFilePath));
						// The original attributes are kept so that a read-only target can be
						// cleared for File.Copy and marked read-only again afterwards; a new file
						// ends up Normal.
						tfa = FileAttributes.Normal;

						// hvis filen eksisterer, skal tfa readonly-egenskabet fjernes, ellers kan kopieringen ikke finde sted
						if (File.Exists(targetFilePath)) 
						{
							tfa = File.GetAttributes(targetFilePath);
							File.SetAttributes(targetFilePath,  FileAttributes.Normal);
						}

						File.Copy(progFilePath, targetFilePath, true);
						LogEvent(string.Format("   '{0}' opdateret.", targetFilePath));

						// sæt eventuelt readonly skrivebeskyttelse tilbage på
						File.SetAttributes(targetFilePath, tfa);
					} 
					catch (Exception) 
					{
						// A failed copy is logged and the loop goes on with the next file and
						// catalog.
						LogEvent(string.Format("FEJL: '{0}' kunne ikke kopieres til partnerkataloget '{1}'.", progFilePath, targetFilePath));
					}

				}
				LogEvent("");
			}
		}



		public void UpdateInvokerSupportFiles(string baseDirectoryPath)
		{
			string[] partnerDirectories;
			string templatePath;
			string targetFilePath ="";
			FileAttributes tfa;

			partnerDirectories = GetPartnerDirectories(baseDirectoryPath, true);
			// Every *.cmd file in the Template folder is copied, unlike program files, which come
			// from the list in UpdateConfig.xml.
			templatePath = Path.Combine(Environment.CurrentDirectory, c_TemplateCatalogPath);

			// find filnavnene for alle cmd-filer, der allid skal opdateres.
			string[] templateFilePaths = Directory.GetFiles(templatePath, "*.cmd");

			// opdater partnerkatalogerne med de nye cmd-filer
			LogEvent("Opdaterer support filer.");
			for (int i=0; i <= partnerDirectories.GetUpperBound(0); i++) 
			{
				foreach(string templateFilePath in templateFilePaths) 
				{
					try 
					{
						targetFilePath = Path.Combine(partnerDirectories[i], Path.GetFileName(templateFilePath));
						tfa = FileAttributes.Normal;
					
						// hvis filen eksisterer, skal tfa readonly-egenskabet fjernes, ellers kan kopieringen ikke finde sted
						if (File.Exists(targetFilePath)) 
						{
							tfa = File.GetAttributes(targetFilePath);
							File.SetAttributes(targetFilePath,  FileAttributes.Normal);
						}
						
						File.Copy(templateFilePath, targetFilePath, true);
						LogEvent(string.Format("  '{0}' opdateret.", targetFilePath));

						// sæt eventuelt readonly skrivebeskyttelse tilbage på
						File.SetAttributes(targetFilePath, tfa);
					} 
					catch (Exception) 
					{
						LogEvent( string.Format("FEJL: '{0}' kunne ikke kopieres til partnerkataloget '{1}'.", templateFilePath, targetFilePath));
					}
				}
			}
		}

		public void UpdateDatabases(string baseDirectoryPath, string saPassword)
		{
			string[] partnerDirectories;
			EvlalioDbUpdater oDbUpdater;
			ConfigFile partnerDbSetup;
			
			// A local copy of this is needed because a ref argument must be a variable, and this
			// cannot be passed by ref inside a class.
			Updater thisClass = this;
			partnerDirectories = GetPartnerDirectories(baseDirectoryPath, true);
			oDbUpdater = new EvlalioDbUpdater(ref thisClass);
			
			for (int i=0; i <= partnerDirectories.GetUpperBound(0); i++) 
			{	
				LogEvent("");
				LogEvent(string.Format("Opdaterer databaser fra '{0}'.", partnerDirectories[i]));

				try 
				{
					// Each catalog gets its own try, so a catalog whose config cannot be read or
					// whose update throws is logged and the rest still run.
					partnerDbSetup = new ConfigFile(partnerDirectories[i], ConfigInvoker.XMLConfigFile);
					oDbUpdater.UpdateDb(partnerDbSetup, saPassword);
				}
				catch (Exception e1)
				{
					LogEvent( string.Format("FEJL: Der opstod en eller flere fejl under opdatering af '{0}'.", partnerDirectories[i]));
					LogEvent( e1.ToString());
				}
			}
		}
		
		public void UpdateConfigFiles(string baseDirectoryPath)
		{
			string[] partnerDirectories;
			string targetFilePath ="";
			FileAttributes tfa;

			Updater thisClass = this;
			partnerDirectories = GetPartnerDirectories(baseDirectoryPath, true);
			LogEvent("");
			LogEvent(string.Format("Opdaterer config-fil '{0}'.", c_ConfigFileName));

			ConfigUpdater configUpdater = new ConfigUpdater(ref thisClass);

			for (int i=0; i <= partnerDirectories.GetUpperBound(0); i++) 
			{	
				try 
				{
					targetFilePath = Path.Combine(partnerDirectories[i], c_ConfigFileName);
					// Update may return early without saving when the file is already at the
					// target version; it is still logged as updated below.
					configUpdater.Update(targetFilePath);

					tfa = FileAttributes.Normal;

					LogEvent(string.Format("  '{0}' opdateret.", targetFilePath));
					// Setting Normal clears read-only and any other attributes the file had,
					// unlike the copy methods, which restore them.
					File.SetAttributes(targetFilePath, tfa);
				}
				catch (Exception) 
				{
					LogEvent( string.Format("FEJL: kunne ikke opdatere '{0}'.", targetFilePath));
				}
			}
		}

		public void UpdateProcedureDB(string sqlServerName, string procedureDB, string saPassword)
		{
			Updater thisClass = this;
			EvlalioDbUpdater oDbUpdater;
			oDbUpdater = new EvlalioDbUpdater(ref thisClass);

			LogEvent("");
			LogEvent(string.Format("Opdaterer Procedure database '{0}\\{1}'.", sqlServerName, procedureDB));
			try 
			{
				// Both names must be non-empty; otherwise nothing is attempted and only a message
				// is logged.
				if (sqlServerName == string.Empty || sqlServerName == null || procedureDB == string.Empty || procedureDB == null)
				{
					LogEvent("Ingen Procedure database at opdaterer.");
				}
				else 
				{
					oDbUpdater.CreateAllProcedure(sqlServerName, procedureDB, saPassword);
				}
			}
			catch (Exception e1)
			{
				LogEvent( string.Format("FEJL: Der opstod en eller flere fejl under opdatering af ProcedureDB '{0}\\{1}'.", sqlServerName, procedureDB));
				LogEvent( e1.ToString());
			}
		}





		public string[] GetPartnerDirectories(string baseDirectoryPath, bool silent)
		{
			ArrayList directoryList = new ArrayList();
			ArrayList partnerDirectoryList = new ArrayList();
		
			// All subdirectories at any depth are collected first and then filtered, and the base
			// directory itself is also checked. For example, with config.xml in base\A and
			// base\A\Template, only base\A is returned.
			GetSubDirectories(baseDirectoryPath, ref directoryList);
			if (IsPartnerCatalog(baseDirectoryPath)) 
			{
				partnerDirectoryList.Add(baseDirectoryPath);
			}

			for (int i=0; i < directoryList.Count; i++)
			{
				if (IsPartnerCatalog(directoryList[i].ToString())) 
				{
					partnerDirectoryList.Add(directoryList[i].ToString());
				}
			}

			string[] partnerDirectories;
			partnerDirectories = new string[partnerDirectoryList.Count];
			for (int i=0; i < partnerDirectoryList.Count; i++)
			{
				partnerDirectories[i] = partnerDirectoryList[i].ToString();
				// With silent false each found catalog is also written to the log.
				if (!silent) 
				{
					this.LogEvent(partnerDirectories[i]);
				}
			}
		
			return partnerDirectories;
		}

		private void GetSubDirectories(string baseDirectoryPath, ref ArrayList directoryArrayList)
		{
			string[] subDirectories = Directory.GetDirectories(baseDirectoryPath);
			for (int i=0; i <= subDirectories.GetUpperBound(0); i++) 
			{	
				directoryArrayList.Add(subDirectories[i]);
				// Depth-first: each directory is added before its own subdirectories, so parents
				// come before children. An inaccessible directory throws out of the whole scan.
				GetSubDirectories(subDirectories[i], ref directoryArrayList);
			}
		}

		private bool IsPartnerCatalog(string directoryToCheck)
		{
			bool isPartnerCatalog = false;
			try 
			{
				if (File.Exists(Path.Combine(directoryToCheck, c_ConfigFileName))) 
				{
					isPartnerCatalog = true;
				}
				DirectoryInfo oDirInfo = new DirectoryInfo(directoryToCheck);
				// A directory named Template in any letter case is never a catalog, even with a
				// config.xml, so the template copies are not updated as partners.
				if (oDirInfo.Name.ToLower() == c_TemplateCatalogSuffix.ToLower()) 
				{
					isPartnerCatalog = false;
				}
			}
			catch (Exception e)
			{
				// Any error while checking, such as an invalid path, is written to the console and
				// treated as not a catalog.
				Console.WriteLine(e.ToString());
				isPartnerCatalog = false;
			}
			return isPartnerCatalog;
		}

		public void RaiseLogEvent(string messageToLog) 
		{
			// Events can only be raised inside their declaring class, so ConfigUpdater and
			// EvlalioDbUpdater call this instead.
			LogEvent(messageToLog);
		}


		public List<string> GetProgramFiles(bool silent)
		{
			XmlNodeList progFiles;
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			List<string> progFilePaths = new List<string>();
			string progFilePath = string.Empty;
			string templatePath = Path.Combine(Environment.CurrentDirectory, c_TemplateCatalogPath);
			string UpdateConfigPath = Path.Combine(Environment.CurrentDirectory, UpdaterCommon.c_UpdateConfigDocumentName);
			xmldoc.Load( UpdateConfigPath);
			progFiles = xmldoc.SelectNodes("/UpdateConfig/ProgramFiles/ProgramFile");
			foreach(XmlNode progfile in progFiles) 
			{
				// Names from UpdateConfig.xml are resolved against the Template folder; files
				// missing there are left out of the result and reported even when silent is true.
				progFilePath = Path.Combine(templatePath, progfile.InnerText);
				if (File.Exists(progFilePath)) 
				{
					progFilePaths.Add(progFilePath);
					if (!silent) 
					{
						LogEvent(string.Format("  '{0}'", progFilePath));
					}
				} 
				else 
				{
					LogEvent(string.Format("FEJL: Kunne ikke finde '{0}' i Template-kataloget på følgende sti '{1}'.", progfile.InnerText, progFilePath));
					LogEvent("Det kan være nødvendigt at kopiere den til partnerkatalogerne manuelt.");
				}
			}
			return progFilePaths;
		}


	}
}
