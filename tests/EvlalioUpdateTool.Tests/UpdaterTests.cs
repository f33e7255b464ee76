/*
 * Exercises the update tool's Updater, ConfigFile and VersionNo against a folder tree that the
 * constructor rebuilds for every test, since xUnit creates a new instance per test. The tree holds
 * Template program files, a config.xml at version 5.0 in P1, P2 and Template, an Other folder with
 * no config, and an UpdateConfig.xml whose steps lie on both sides of 5.0 and 5.10. The
 * constructor then makes the tree the working directory and collects Updater's log messages. Each
 * test calls one entry point and checks the resulting files, return values or log lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using dk.talrenix.RalleMex.EvlalioCommon;
using dk.talrenix.RalleMex.EvlalioUpdateTool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvlalioUpdateTool.Tests
{
	/// <summary>
	/// Each test lays out a working folder as the README describes (UpdateConfig.xml, a Template
	/// folder and two partner folders at config version 5.0) and makes it the working directory.
	/// </summary>
	public class UpdaterTests
	{
		readonly string work;
		readonly string baseDir;
		/// <summary>
		/// Filled through updater.LogEvent in the constructor, so tests can check which messages
		/// were raised.
		/// </summary>
		readonly List<string> log = new List<string>();
		readonly Updater updater = new Updater();

		public UpdaterTests()
		{
			work = Path.Combine(Path.GetTempPath(), "update-" + Guid.NewGuid().ToString("N"));
			baseDir = Path.Combine(work, "PartnerAftaler");
			string template = Path.Combine(work, "PartnerAftaler\\Template");
			Directory.CreateDirectory(template);
			File.WriteAllText(Path.Combine(template, "RalleMex.exe"), "new program");
			File.WriteAllText(Path.Combine(template, "start.cmd"), "@echo start");
			File.WriteAllText(Path.Combine(template, "readme.txt"), "not copied");
			// Template gets a config.xml here too, so the partner listing must leave it out for
			// another reason than a missing config.
			foreach (string p in new[] { "P1", "P2", "Template" })
			{
				Directory.CreateDirectory(Path.Combine(baseDir, p));
				File.WriteAllText(Path.Combine(baseDir, p, "config.xml"),
					"<Config version=\"5.0\"><SMTPServer>old</SMTPServer><MaxEntries>10</MaxEntries><BFK_ID><ID>1</ID></BFK_ID></Config>");
			}
			// Other has no config.xml, so it stands for a folder that is not a partner.
			Directory.CreateDirectory(Path.Combine(baseDir, "Other"));
			// With configs at 5.0 and target 5.10, the catalog test's expected result shows which
			// steps apply. The 5.0 Replace, which is not above the config's version, and the 5.11
			// Replace, which is above the target, are skipped. The 5.9 Replace, the 5.10 Insert
			// and the 5.10 Delete are applied. Missing.dll is listed but never written.
			File.WriteAllText(Path.Combine(work, "UpdateConfig.xml"),
@"<UpdateConfig>
  <CurrentVersion>5.10</CurrentVersion>
  <ProgramFiles><ProgramFile>RalleMex.exe</ProgramFile><ProgramFile>Missing.dll</ProgramFile></ProgramFiles>
  <ConfigFile>
    <Replace version=""5.0"" xpath=""/Config/SMTPServer"">too-old</Replace>
    <Replace version=""5.9"" xpath=""/Config/SMTPServer"">mail</Replace>
    <Replace version=""5.11"" xpath=""/Config/MaxEntries"">too-new</Replace>
    <Insert version=""5.10"" xpath=""/Config/BFK_ID"" exists-xpath=""SLSDBname"" overwrite=""false""><SLSDBname>SLS</SLSDBname></Insert>
    <Delete version=""5.10"" xpath=""/Config/MaxEntries"" />
  </ConfigFile>
</UpdateConfig>");
			// Set only after every file exists. The working directory is process-wide, so the
			// assembly attribute that turns off parallel tests keeps tests from switching it under
			// each other.
			Environment.CurrentDirectory = work;
			updater.LogEvent += log.Add;
		}

		/// <summary>
		/// XmlDocument without PreserveWhitespace drops whitespace between elements, so comparisons
		/// are on content, not layout.
		/// </summary>
		string Config(string partner)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(baseDir, partner, "config.xml"));
			return doc.OuterXml;
		}

		[Fact]
		public void PartnerFoldersLeaveOutTemplateAndFoldersWithoutConfig()
		{
			string[] found = updater.GetPartnerDirectories(baseDir, false);
			// Sorted so the comparison does not depend on the order in which the folders are
			// listed.
			Array.Sort(found);
			Assert.Equal(new[] { Path.Combine(baseDir, "P1"), Path.Combine(baseDir, "P2") }, found);
			Assert.Contains(Path.Combine(baseDir, "P1"), log);
		}

		[Fact]
		public void ProgramFilesAreTheListedOnesFoundInTemplate()
		{
			// Of the two listed names only RalleMex.exe exists in Template, so one path comes back
			// and Missing.dll is logged with a FEJL prefix.
			List<string> files = updater.GetProgramFiles(false);
			Assert.Single(files);
			Assert.EndsWith("RalleMex.exe", files[0]);
			Assert.Contains(log, l => l.StartsWith("FEJL") && l.Contains("Missing.dll"));
		}

		[Fact]
		public void UpdatePartnerCatalogCopiesFilesAndUpgradesEveryConfig()
		{
			// For each partner, SMTPServer old becomes mail through the 5.9 step, and MaxEntries
			// is removed by the 5.10 Delete. SLSDBname SLS is appended inside BFK_ID because none
			// existed, and the version attribute becomes 5.10.
			updater.UpdatePartnerCatalog(baseDir, "pw");
			foreach (string p in new[] { "P1", "P2" })
			{
				Assert.Equal("new program", File.ReadAllText(Path.Combine(baseDir, p, "RalleMex.exe")));
				// start.cmd is not in ProgramFiles yet is copied, while readme.txt stays behind,
				// so copying is not limited to the listed names.
				Assert.Equal("@echo start", File.ReadAllText(Path.Combine(baseDir, p, "start.cmd")));
				Assert.False(File.Exists(Path.Combine(baseDir, p, "readme.txt")));
				Assert.Equal("<Config version=\"5.10\"><SMTPServer>mail</SMTPServer><BFK_ID><ID>1</ID><SLSDBname>SLS</SLSDBname></BFK_ID></Config>", Config(p));
			}
			// The Template folder under baseDir is not a copy target.
			Assert.False(File.Exists(Path.Combine(baseDir, "Template", "RalleMex.exe")));
		}

		[Fact]
		public void ConfigAtTargetVersionIsLeftAlone()
		{
			string path = Path.Combine(baseDir, "P1", "config.xml");
			// It holds a MaxEntries element that the 5.10 Delete would remove, so an unchanged
			// file shows that no step ran when the version already equals CurrentVersion.
			File.WriteAllText(path, "<Config version=\"5.10\"><MaxEntries>10</MaxEntries></Config>");
			updater.UpdateConfigFiles(baseDir);
			Assert.Equal("<Config version=\"5.10\"><MaxEntries>10</MaxEntries></Config>", File.ReadAllText(path));
		}

		[Fact]
		public void ProcedureDatabaseIsSkippedWithoutServerOrName()
		{
			// An empty server name skips the update even with a database name given.
			updater.UpdateProcedureDB("", "Proc", "pw");
			Assert.Contains("Ingen Procedure database at opdaterer.", log);
		}

		[Fact]
		public void ConfigFileReadsOneSetPerUnit()
		{
			// Unit 1 has every database name, while unit 2 has no SLSDBname element at all.
			File.WriteAllText(Path.Combine(baseDir, "P1", "config.xml"),
				"<Config><BFK_ID><ID>1</ID><SQLserver>s</SQLserver><KoncernDBname>K1</KoncernDBname><SLSDBname>S1</SLSDBname></BFK_ID><BFK_ID><ID>2</ID><KoncernDBname>K2</KoncernDBname></BFK_ID></Config>");
			ConfigFile file = new ConfigFile(Path.Combine(baseDir, "P1"), ConfigInvoker.XMLConfigFile);
			Assert.Equal(2, file.BFKSets.Length);
			Assert.Equal("K1", file.BFKSets[0].KoncernDBname);
			Assert.Equal("S1", file.BFKSets[0].SLSDBname);
			// A missing element reads as an empty string, not null.
			Assert.Equal("", file.BFKSets[1].SLSDBname);
		}

		/// <summary>
		/// Compared part by part, 10 beats 9 in "5.10" against "5.9", though as plain strings
		/// "5.10" sorts first. "5.0.1" beats "5", so an extra part counts as higher.
		/// </summary>
		[Theory]
		[InlineData("5.10", "5.9")]
		[InlineData("1", "0")]
		[InlineData("5.0.1", "5")]
		public void VersionNumbersCompareAsNumbers(string high, string low)
		{
			Assert.True(new VersionNo(high) > new VersionNo(low));
			Assert.True(new VersionNo(low) < new VersionNo(high));
			Assert.False(new VersionNo(low) >= new VersionNo(high));
			Assert.True(new VersionNo(high) >= new VersionNo(high));
		}
	}
}
