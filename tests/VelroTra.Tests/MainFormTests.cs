/*
 * Checks what constructing MainForm does with the file that its start dialog returns. A chosen
 * file fills the tabs and enables saving, while a cancelled dialog hides the tabs and leaves only
 * Open enabled. Ext lets the tests read ListBox items as strings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using RalleMex.VelroTra;
using Xunit;

namespace VelroTra.Tests
{
	public class MainFormTests
	{
		static MainForm Start(string path)
		{
			// Queued before construction, since the constructor waits on the file dialog.
			Ui.Answer(Ui.ChooseFile(path));
			return new MainForm();
		}

		static T F<T>(MainForm form, string field) { return Ui.Get<T>(form, field); }

		static string Xml(string path, string xpath)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			XmlNode n = doc.SelectSingleNode(xpath);
			return n == null ? null : n.InnerText;
		}

		[Fact]
		public void Start_FillsTheTabsFromTheChosenFile()
		{
			MainForm form = Start(Ui.WriteConfig());
			Assert.Equal("user1", F<TextBox>(form, "textBoxLogin").Text);
			Assert.Equal(new object[] { "101", "102" }, new System.Collections.ArrayList(F<ListBox>(form, "lstBfk").Items).ToArray());
			Assert.Equal("Koncern101", F<TextBox>(form, "textBoxKoncernDb").Text);
			Assert.Contains("1", F<ListBox>(form, "listBoxLoenGrp").Items.Cast());
			// The label shows the config's version attribute, 5.2 from WriteConfig.
			Assert.Equal("Version  5.2", F<Label>(form, "labelVersion").Text);
			Assert.True(F<CheckBox>(form, "checkBoxLogFileAppend").Checked);
			Assert.Equal("log.txt", F<TextBox>(form, "textBoxLogFileName").Text);
			Assert.Equal("move", F<ComboBox>(form, "txtDS_U600Metode").Text);
			Assert.True(F<TabControl>(form, "tabControlMainForm").Visible);
			Assert.True(F<MenuItem>(form, "menuItemFileOk").Enabled);
			form.Dispose();
		}

		[Fact]
		public void Start_CancelledDialogLeavesOnlyOpenEnabled()
		{
			// Called only to get a fresh working directory, since the dialog is cancelled instead
			// of being given the file.
			Ui.WriteConfig();
			Ui.Answer(Ui.Click("Cancel"));
			MainForm form = new MainForm();
			Assert.False(F<TabControl>(form, "tabControlMainForm").Visible);
			Assert.False(F<MenuItem>(form, "menuItemFileOk").Enabled);
			Assert.True(F<MenuItem>(form, "menuItemFileOpen").Enabled);
			form.Dispose();
		}
	}

	static class Ext
	{
		public static System.Collections.Generic.IEnumerable<string> Cast(this ListBox.ObjectCollection items)
		{
			// Each item becomes its ToString, so items compare as strings such as "101".
			foreach (object o in items) yield return o.ToString();
		}
	}
}
