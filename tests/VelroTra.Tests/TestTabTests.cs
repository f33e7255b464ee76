/*
 * Runs the Test tab's checks on values typed into MainForm's fields. The checks run against an
 * HTTP server started once for the class and against the SQL Server started by StandIn. The
 * constructor loads a fresh config, shows the form on the Test tab and unchecks all ten checks, so
 * each test enables only the checks it is about. Run clicks the run button and returns the error
 * text, where None means no errors. Each TestRunControl's TestResult then tells whether its check
 * passed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using RalleMex.Tests;
using RalleMex.VelroTra;
using Xunit;

namespace VelroTra.Tests
{
	/// <summary>The Test tab run against the values on screen.</summary>
	public class TestTabTests : IDisposable
	{
		readonly MainForm form;
		/// <summary>
		/// A static initializer, so the server starts once, when the class is first used, and every
		/// test shares its URL.
		/// </summary>
		static readonly string odupUrl = StartOdup();

		/// <summary>Starts the ØDUP stand-in from stubs/ on a free port with login user1:pw1 and agreement PA1.</summary>
		static string StartOdup()
		{
			string data = Path.Combine(Ui.NewFolder(), "aliases.txt");
			// The alias file makes PA1 the only agreement the server knows, hence the PA2 error
			// below.
			File.WriteAllText(data, "PA1=alias1,alias2");
			return "http://127.0.0.1:" + RalleMex.Tests.StandIn.RunOnFreePort(port => OdupStandIn.Program.Main(new[] { port, "user1", "pw1", data })) + "/";
		}

		public TestTabTests()
		{
			Ui.Answer(Ui.ChooseFile(Ui.WriteConfig()));
			form = new MainForm();
			form.Show();
			Ui.Get<TabControl>(form, "tabControlMainForm").SelectedTab = Ui.Get<TabPage>(form, "tabPageTest");
			foreach (string test in new[] { "XmlSchemaPath", "FileReceivePath", "FileSend", "LogFilePath", "EvlalioConnection", "SQLServerConnect", "DBKoncern", "SLSDb", "DbNavision", "DbProcedure" })
			{
				// Unchecked so that only the checks a test turns on will run.
				Control("testRunControl" + test).Checked = false;
			}
		}

		public void Dispose()
		{
			form.Dispose();
		}

		TestRunControl Control(string name) { return Ui.Get<TestRunControl>(form, name); }

		void Set(string box, string text) { Ui.Get<TextBox>(form, box).Text = text; }

		string Run()
		{
			Ui.Get<Button>(form, "buttonRunTest").PerformClick();
			return Ui.Get<TextBox>(form, "textBoxTestErrorMessages").Text;
		}

		[Fact]
		public void FolderChecksListMissingFoldersAndResetClearsThem()
		{
			string missing = Path.Combine(Ui.NewFolder(), "missing");
			Set("textBoxFileReceive", missing);
			Control("testRunControlXmlSchemaPath").Checked = true;
			Control("testRunControlFileReceivePath").Checked = true;
			// The schema folder from WriteConfig exists and passes, so only the missing receive
			// folder is listed, after a line break.
			Assert.Equal(Environment.NewLine + missing + ": does not exists.", Run());
			Assert.True(Control("testRunControlXmlSchemaPath").TestResult);
			Assert.False(Control("testRunControlFileReceivePath").TestResult);

			Ui.Get<Button>(form, "buttonReset").PerformClick();
			// Reset clears the messages to None and checks every test again.
			Assert.Equal("None", Ui.Get<TextBox>(form, "textBoxTestErrorMessages").Text);
			Assert.True(Control("testRunControlDbProcedure").Checked);
		}

		[Fact]
		public void OdupCheckPassesForTheRightLoginAndListsAWrongPassword()
		{
			Set("textBoxEvlalioServer", odupUrl);
			Set("textBoxPassword", "pw1");
			Control("testRunControlEvlalioConnection").Checked = true;
			// None means every checked test passed.
			Assert.Equal("None", Run());
			Assert.True(Control("testRunControlEvlalioConnection").TestResult);

			Set("textBoxPassword", "wrong");
			// A wrong password comes back as an HTTP 401 in the message.
			Assert.Contains("401", Run());
			Assert.False(Control("testRunControlEvlalioConnection").TestResult);

			Set("textBoxPassword", "pw1");
			Set("textBoxPartneraftale", "PA2");
			Assert.Contains("Unknown partner agreement 'PA2'", Run());
		}

		[Fact]
		public void SqlChecksPassForExistingDatabasesAndListFailures()
		{
			string koncern = "Koncern" + Guid.NewGuid().ToString("N");
			// Opening the SQLite file creates the database in the server's data folder, so the
			// Koncern check finds it. Touching StandIn here also starts the server.
			StandIn.Sql(koncern, "select 1");
			Set("textBoxSQLServer", StandIn.Server);
			Set("textBoxKoncernDb", koncern);
			// A fresh name, so this database does not exist.
			Set("textBoxSLSDb", "Missing" + Guid.NewGuid().ToString("N"));
			Set("textBoxTestLogin", "sa");
			Set("textBoxTestPassword", StandIn.Password);
			Control("testRunControlSQLServerConnect").Checked = true;
			Control("testRunControlDBKoncern").Checked = true;
			Control("testRunControlSLSDb").Checked = true;
			string message = Run();
			Assert.True(Control("testRunControlSQLServerConnect").TestResult);
			Assert.True(Control("testRunControlDBKoncern").TestResult);
			Assert.False(Control("testRunControlSLSDb").TestResult);
			Assert.Contains("Cannot open database", message);

			Set("textBoxTestPassword", "wrong");
			Control("testRunControlSLSDb").Checked = false;
			// With the wrong password the login fails, and so does the Koncern check that needs
			// it. SLS is unchecked so that its failure adds nothing to the text.
			Assert.Contains("Login failed for user 'sa'", Run());
			Assert.False(Control("testRunControlSQLServerConnect").TestResult);
			Assert.False(Control("testRunControlDBKoncern").TestResult);
		}
	}
}
