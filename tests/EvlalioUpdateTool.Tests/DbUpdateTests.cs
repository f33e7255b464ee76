using System;
using System.Collections.Generic;
using System.IO;
using dk.talrenix.RalleMex.EvlalioUpdateTool;
using RalleMex.Tests;
using Xunit;

namespace EvlalioUpdateTool.Tests
{
	/// <summary>
	/// Database jobs on the SQL Server stand-in: one partner folder with one BFK unit whose Koncern
	/// and SLS databases exist empty, and UpdateConfig.xml with scripts for 5.9, 5.10 and 5.11.
	/// </summary>
	public class DbUpdateTests
	{
		readonly string work = Path.Combine(Path.GetTempPath(), "dbupdate-" + Guid.NewGuid().ToString("N"));
		readonly string id = Guid.NewGuid().ToString("N").Substring(0, 8);
		readonly List<string> log = new List<string>();
		readonly Updater updater = new Updater();

		public DbUpdateTests()
		{
			Directory.CreateDirectory(Path.Combine(work, "PartnerAftaler", "P1"));
			File.WriteAllText(Path.Combine(work, "PartnerAftaler", "P1", "config.xml"), string.Format(
				"<Config version=\"5.10\"><BFK_ID><ID>1</ID><SQLserver>{0}</SQLserver><KoncernDBname>K{1}</KoncernDBname><SLSDBname>S{1}</SLSDBname></BFK_ID></Config>",
				StandIn.Server, id));
			File.WriteAllText(Path.Combine(work, "UpdateConfig.xml"),
@"<UpdateConfig>
  <CurrentVersion>5.10</CurrentVersion>
  <KoncernDb>
    <Initial><File>init.sql</File></Initial>
    <AlwaysInstalled><File>always.sql</File></AlwaysInstalled>
    <Update version=""5.9""><File>u59.sql</File></Update>
    <Update version=""5.10""><File>u510.sql</File></Update>
    <Update version=""5.11""><File>u511.sql</File></Update>
  </KoncernDb>
  <SLSDb><Initial><File>init.sql</File></Initial></SLSDb>
  <ProcedureDb>
    <Initial><File>init.sql</File></Initial>
    <AlwaysInstalled><File>always.sql</File></AlwaysInstalled>
  </ProcedureDb>
</UpdateConfig>");
			// The script separates batches with both "go" and "GO " with a trailing space, so the
			// Initial table appears only if the updater splits on both forms.
			File.WriteAllText(Path.Combine(work, "init.sql"),
				"create table Version (CurrentVersion int, CurrentVersion5 varchar(10))\ngo\ninsert into Version values (0, '0')\nGO \ncreate table Initial (Id int)\n");
			File.WriteAllText(Path.Combine(work, "always.sql"), "create table if not exists Always (Id int);\ninsert into Always values (1)");
			foreach (string version in new[] { "59", "510", "511" })
			{
				File.WriteAllText(Path.Combine(work, "u" + version + ".sql"), "create table U" + version + " (Id int)");
			}
			StandIn.Sql("K" + id, "select 1");
			StandIn.Sql("S" + id, "select 1");
			// The updater gets no path to UpdateConfig.xml or the scripts, which the tool expects
			// to find in the folder it starts in.
			Environment.CurrentDirectory = work;
			updater.LogEvent += log.Add;
		}

		static string Tables(string database)
		{
			// Names are sorted as text, so U510 comes before U59. Version is left out because
			// init.sql or StoreVersion creates it in every test.
			return Convert.ToString(StandIn.Sql(database,
				"select group_concat(name) from (select name from sqlite_master where type='table' and name<>'Version' order by name)"));
		}

		static string Version(string database)
		{
			return Convert.ToString(StandIn.Sql(database, "select CurrentVersion5 from Version"));
		}

		void StoreVersion(int version, string version5)
		{
			StandIn.Sql("K" + id, "create table Version (CurrentVersion int, CurrentVersion5 varchar(10)); insert into Version values (@p0, @p1)", version, version5);
		}

		[Fact]
		public void NewDatabasesGetInitialAlwaysAndUpdatesUpToTarget()
		{
			updater.UpdateDatabases(Path.Combine(work, "PartnerAftaler"), StandIn.Password);
			Assert.Equal("5.10", Version("K" + id));
			// U511 is absent because CurrentVersion is 5.10, so updates are expected to run only
			// up to that target.
			Assert.Equal("Always,Initial,U510,U59", Tables("K" + id));
			Assert.Equal("5.10", Version("S" + id));
			Assert.Equal("Initial", Tables("S" + id));
			Assert.Contains(log, l => l.EndsWith("Versionen kunne ikke afgøres. Tabeller oprettes på ny."));
		}

		/// <summary>
		/// Stored version 4 with an empty CurrentVersion5 is expected to count as below 5.9, and
		/// 5.9 to need only 5.10. Initial never reruns, since a Version table already exists.
		/// </summary>
		[Theory]
		[InlineData(4, "", "Always,U510,U59")]
		[InlineData(4, "5.9", "Always,U510")]
		[InlineData(0, "5.10", "Always")]
		public void StoredVersionChoosesTheScripts(int version, string version5, string tables)
		{
			StoreVersion(version, version5);
			updater.UpdateDatabases(Path.Combine(work, "PartnerAftaler"), StandIn.Password);
			Assert.Equal(tables, Tables("K" + id));
			Assert.Equal("5.10", Version("K" + id));
		}

		[Fact]
		public void FailingScriptRollsBackEveryScriptAndTheVersion()
		{
			StoreVersion(4, "");
			File.WriteAllText(Path.Combine(work, "u510.sql"), "create table U510 (Id int)\ngo\nthis is not sql");
			updater.UpdateDatabases(Path.Combine(work, "PartnerAftaler"), StandIn.Password);
			// u59 ran before u510 failed, yet no table is left and CurrentVersion5 keeps its
			// stored empty value. So one transaction is expected to cover every script and the
			// version write.
			Assert.Equal("", Tables("K" + id));
			Assert.Equal("", Version("K" + id));
			Assert.Contains(log, l => l.StartsWith("FEJL: "));
		}

		[Fact]
		public void WrongPasswordIsLogged()
		{
			updater.UpdateDatabases(Path.Combine(work, "PartnerAftaler"), "wrong");
			Assert.Contains(log, l => l.StartsWith("FEJL: ") && l.Contains("Login failed"));
			Assert.Equal("", Tables("K" + id));
		}

		[Fact]
		public void ProcedureDatabaseIsUpgraded()
		{
			StandIn.Sql("P" + id, "select 1");
			updater.UpdateProcedureDB(StandIn.Server, "P" + id, StandIn.Password);
			Assert.Equal("5.10", Version("P" + id));
			// ProcedureDb lists no Update elements, so only Initial and AlwaysInstalled run, yet
			// the version is still expected to become CurrentVersion.
			Assert.Equal("Always,Initial", Tables("P" + id));
		}
	}
}
