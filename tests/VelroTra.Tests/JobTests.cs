/*
 * Drives MainForm as a user would. Each test writes a fresh two-unit config, queues answers for
 * the modal windows it expects, then clicks menu items and buttons and checks the form's fields or
 * the config file on disk. The constructor also writes fileinfo.xml under two spellings of its
 * path, queues the file choice that building the form asks for, and builds the form, which Dispose
 * releases. Private controls are reached by field name through Ui.Get. Ui.Drop after an action
 * tells how many queued answers no window took, which shows whether a question was asked.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using RalleMex.VelroTra;
using Xunit;

namespace VelroTra.Tests
{
	/// <summary>The editor's work through the main window's menus, buttons and dialogs.</summary>
	public class JobTests : IDisposable
	{
		readonly string path;
		readonly MainForm form;

		public JobTests()
		{
			// WriteConfig also makes its new folder the working directory, so the relative
			// in/FilesReceived paths below land next to the config.
			path = Ui.WriteConfig();
			// The form checks for the file by its name with backslashes, while DataSet.ReadXml
			// takes the name as a URI, which reads FilesReceived/fileinfo.xml under Mono.
			Directory.CreateDirectory("in/FilesReceived");
			foreach (string name in new[] { "in/\\FilesReceived\\fileinfo.xml", "in/FilesReceived/fileinfo.xml" })
				File.WriteAllText(name,
					"<NewDataSet><FileInfoTabel><Name>a.xml</Name></FileInfoTabel></NewDataSet>");
			// Queued before the form is built, because constructing MainForm asks for a config
			// file in a modal dialog.
			Ui.Answer(Ui.ChooseFile(path));
			form = new MainForm();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		T F<T>(string field) { return Ui.Get<T>(form, field); }

		void Menu(string item) { F<MenuItem>(item).PerformClick(); }

		/// <summary>
		/// Reads from disk, not from the form, so it shows only what has been written. Value serves
		/// attribute nodes, InnerText serves elements, and a missing node gives null.
		/// </summary>
		string Xml(string xpath)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			XmlNode n = doc.SelectSingleNode(xpath);
			return n == null ? null : n.Value ?? n.InnerText;
		}

		[Fact]
		public void OpenLoadsAnotherFile()
		{
			// A second config in a new folder that differs only in its login.
			string other = Ui.WriteConfig();
			File.WriteAllText(other, File.ReadAllText(other).Replace("user1", "user2"));
			Ui.Answer(Ui.ChooseFile(other));
			Menu("menuItemFileOpen");
			Assert.Equal("user2", F<TextBox>("textBoxLogin").Text);
		}

		[Fact]
		public void OpenWithPendingEditsLeavesTheOtherFileAsOnDisk()
		{
			F<TextBox>("textBoxLogin").Text = "pending";
			string other = Ui.WriteConfig();
			string text = File.ReadAllText(other).Replace("user1", "user2").Replace("PA1", "PA2");
			File.WriteAllText(other, text);
			// Yes is queued for a save question that should not come. The Drop of one shows that
			// only the file dialog was answered, and the whole-file comparison shows that the
			// pending edit was not written into the other file.
			Ui.Answer(Ui.ChooseFile(other), Ui.Click("Yes"));
			Menu("menuItemFileOpen");
			Assert.Equal(text, File.ReadAllText(other));
			Assert.Equal("user2", F<TextBox>("textBoxLogin").Text);
			Assert.Equal(1, Ui.Drop()); // no "Gem ændringerne?" was asked
		}

		[Fact]
		public void GemSavesTheScreenAndKeepsABackup()
		{
			F<TextBox>("textBoxLogin").Text = "saved";
			F<TextBox>("textBoxKoncernDb").Text = "K9";
			// The saved file starts with a UTF-8 declaration and indents by two spaces, and
			// Config.bak appears in the working directory.
			Menu("menuItemFileOk");
			Assert.Equal("saved", Xml("/Config/Login"));
			Assert.Equal("K9", Xml("/Config/BFK_ID[ID='101']/KoncernDBname"));
			string text = File.ReadAllText(path);
			Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", text);
			Assert.Contains("\n  <Login>saved</Login>", text);
			Assert.True(File.Exists("Config.bak"));
		}

		[Fact]
		public void AnnullerReturnsToTheLoadedFile()
		{
			F<TextBox>("textBoxLogin").Text = "changed";
			// No turns down the question raised by the pending edit, after which the fields are
			// reloaded from the file.
			Ui.Answer(Ui.Click("No"));
			Menu("menuItemFileAnnuller");
			Assert.Equal("user1", F<TextBox>("textBoxLogin").Text);
			Assert.Equal(2, F<ListBox>("lstBfk").Items.Count); // the units after the selected one too
		}

		[Fact]
		public void BfkUnitsAreSelectedAddedAndDeleted()
		{
			// Selecting a unit in the list fills the unit fields from that unit.
			F<ListBox>("lstBfk").SelectedItem = "102";
			Assert.Equal("Koncern102", F<TextBox>("textBoxKoncernDb").Text);

			// With an edit pending, Yes saves it into the shown unit and the new unit keeps its own ID.
			F<TextBox>("textBoxKoncernDb").Text = "edited";
			// The OKs would only be taken by "ikke fundet" messages, which stop the test without them.
			Ui.Answer(f => { Ui.Get<TextBox>(f, "textNewBfkID").Text = "104"; Ui.Click("OK")(f); }, Ui.Click("Yes"),
				Ui.Click("OK"), Ui.Click("OK"), Ui.Click("OK"));
			F<Button>("buttonNewBFK").PerformClick();
			Assert.Equal(3, Ui.Drop()); // no "ikke fundet" message was shown
			// Read from disk without a save, so adding a unit writes the file itself. The new
			// unit's database name is empty.
			Assert.Equal("", Xml("/Config/BFK_ID[ID='104']/KoncernDBname"));
			Assert.Equal("edited", Xml("/Config/BFK_ID[ID='102']/KoncernDBname"));
			// Only one unit 102 remains, so saving the pending edit did not duplicate it.
			Assert.Null(Xml("/Config/BFK_ID[ID='102'][2]"));

			// No edit is pending now, so the dialog's answer is the only one needed.
			Ui.Answer(f => { Ui.Get<TextBox>(f, "textNewBfkID").Text = "103"; Ui.Click("OK")(f); });
			F<Button>("buttonNewBFK").PerformClick();
			Assert.Equal("", Xml("/Config/BFK_ID[ID='103']/KoncernDBname"));

			F<ListBox>("lstBfk").SelectedItem = "101";
			// Yes confirms the deletion, which is also written to disk at once and removes 101
			// from the list.
			Ui.Answer(Ui.Click("Yes"));
			F<Button>("buttonDeleteBFK").PerformClick();
			Assert.Null(Xml("/Config/BFK_ID[ID='101']"));
			Assert.DoesNotContain("101", F<ListBox>("lstBfk").Items.Cast());
		}

		[Fact]
		public void WageGroupsAreAddedAndRemoved()
		{
			// Unit 101 is shown, so the group list is its list. After adding 7 and removing 1,
			// only 7 is left.
			F<TextBox>("textBoxAddLGrp").Text = "7";
			F<Button>("buttonAdd").PerformClick();
			ListBox groups = F<ListBox>("listBoxLoenGrp");
			groups.SelectedItem = "1";
			F<Button>("buttonRemove").PerformClick();
			Assert.Equal(new[] { "7" }, new System.Collections.Generic.List<string>(groups.Items.Cast()).ToArray());
			Menu("menuItemFileOk");
			Assert.Equal("7", Xml("/Config/BFK_ID[ID='101']/LOENGRP_ID"));
		}

		[Fact]
		public void BrowseFillsTheChosenFolder()
		{
			string chosen = Ui.NewFolder();
			// Preset on the form's own dialog, so OK returns this path, which the form stores with
			// a trailing backslash.
			F<FolderBrowserDialog>("folderBrowserDialog").SelectedPath = chosen;
			F<TabControl>("tabControlMainForm").SelectedTab = F<TabPage>("tabPageConfig");
			Ui.Answer(Ui.Click("OK"));
			F<Button>("buttonFindFileReceive").PerformClick();
			Assert.Equal(chosen + "\\", F<TextBox>("textBoxFileReceive").Text);
		}

		[Fact]
		public void DataStreamsAreWrittenToTheFile()
		{
			// The U600 folder box maps to the folder attribute of the U600 MAP.
			F<TextBox>("txtDS_U600Folder").Text = "/new";
			Menu("menuItemFileOk");
			Assert.Equal("/new", Xml("/Config/XMLSchemaDataMapping/MAP[@datastream='U600']/@folder"));

			// A file without the mapping element gets one instead of being left only as Config.bak.
			string other = Ui.WriteConfig();
			XmlDocument doc = new XmlDocument();
			doc.Load(other);
			doc.DocumentElement.RemoveChild(doc.SelectSingleNode("/Config/XMLSchemaDataMapping"));
			doc.Save(other);
			Ui.Answer(Ui.ChooseFile(other));
			Menu("menuItemFileOpen");
			Menu("menuItemFileOk");
			doc.Load(other);
			Assert.Equal("move", doc.SelectSingleNode("/Config/XMLSchemaDataMapping/MAP[@datastream='U600']/@method").Value);
		}

		[Fact]
		public void MapsAreAddedAndDeleted()
		{
			// This answer works inside the EditMap window opened by OpenMaps. It adds a map, fills
			// in its method and folder, and selects the first list entry.
			Ui.Answer(f =>
			{
				Ui.Get<Button>(f, "buttonNewBFK").PerformClick();
				Ui.Get<ComboBox>(f, "cbMethod").Text = "move";
				Ui.Get<TextBox>(f, "txtFolder").Text = "/maps";
				Ui.Get<ListBox>(f, "maplist").SelectedIndex = 0;
				// Deferred with BeginInvoke so that the delete, whose confirmation is modal, runs
				// after this answer returns. A later tick can then answer the Yes box, and the
				// window is closed.
				f.BeginInvoke((MethodInvoker)delegate
				{
					Ui.Get<Button>(f, "buttonDeleteBFK").PerformClick();
					f.Close();
				});
			}, Ui.Click("Yes"));
			Menu("OpenMaps");
			// The maps are edited in the open document; saving rewrites the data stream tab's maps.
			XmlDocument doc = F<XmlDocument>("objCurrentDocument");
			// The first entry was U600, which the delete removed, while the new map is named
			// mapnavn.
			Assert.Null(doc.SelectSingleNode("/Config/XMLSchemaDataMapping/MAP[@datastream='U600']"));
			Assert.Equal("/maps", doc.SelectSingleNode("/Config/XMLSchemaDataMapping/MAP[@datastream='mapnavn']/@folder").Value);
		}

		[Fact]
		public void MapsSurviveMalformedStreamConfigAndAMissingMappingElement()
		{
			XmlDocument doc = F<XmlDocument>("objCurrentDocument");
			// EditMap is shown without ShowDialog, so no answer is needed to open it.
			EditMap maps = new EditMap();
			maps.objCurrentDocument = doc;
			maps.Show();
			Ui.Get<ListBox>(maps, "maplist").SelectedIndex = 0;
			Ui.Get<ComboBox>(maps, "cbMethod").Text = "stream";
			// "<a>" is not well-formed XML.
			Ui.Get<TextBox>(maps, "txtStreamConfig").Text = "<a>";
			Ui.Answer(Ui.Click("OK"));
			Ui.Get<Button>(maps, "buttonNewBFK").PerformClick(); // saves the shown map first
			maps.Dispose();
			Assert.Equal(0, Ui.Drop()); // the message was shown
			Assert.Equal("stream", doc.SelectSingleNode("/Config/XMLSchemaDataMapping/MAP[@datastream='U600']/@method").Value);
			// The method is still saved while the malformed config leaves the MAP element empty,
			// and the new map is still added.
			Assert.Equal("", doc.SelectSingleNode("/Config/XMLSchemaDataMapping/MAP[@datastream='U600']").InnerXml);
			Assert.NotNull(doc.SelectSingleNode("/Config/XMLSchemaDataMapping/MAP[@datastream='mapnavn']"));

			// A document without the mapping element gets one for a new map.
			doc.DocumentElement.RemoveChild(doc.SelectSingleNode("/Config/XMLSchemaDataMapping"));
			maps = new EditMap();
			maps.objCurrentDocument = doc;
			maps.Show();
			// The mapping element was removed above, so this new map has to recreate it.
			Ui.Get<Button>(maps, "buttonNewBFK").PerformClick();
			maps.Dispose();
			Assert.NotNull(doc.SelectSingleNode("/Config/XMLSchemaDataMapping/MAP[@datastream='mapnavn']"));
		}

		[Fact]
		public void FileInfoEditsAreWrittenBack()
		{
			Ui.Answer(f =>
			{
				// Changes the first row in the file info dialog's DataSet before it is saved.
				Ui.Get<DataSet>(f, "objFileinfo").Tables["FileInfoTabel"].Rows[0]["Name"] = "b.xml";
				// Gem is hidden in the designer; its handler is the form's save path.
				f.GetType().GetMethod("btnGem_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(f, new object[] { null, EventArgs.Empty });
			});
			// Runs the File menu's Select handler before the item is clicked.
			F<MenuItem>("menuItemFile").PerformSelect();
			Menu("menuItemFileInfoOpen");
			// The edit lands in the file whose name contains backslashes, the one the form checks
			// for.
			Assert.Contains("b.xml", File.ReadAllText("in/\\FilesReceived\\fileinfo.xml"));
		}

		[Fact]
		public void ClosingOffersToSavePendingEdits()
		{
			// Shown so that Luk closes a visible form. Yes answers the save question raised by the
			// pending edit.
			form.Show();
			F<TextBox>("textBoxLogin").Text = "closed";
			Ui.Answer(Ui.Click("Yes"));
			Menu("menuItemFileLuk");
			Assert.Equal("closed", Xml("/Config/Login"));
		}
	}
}
