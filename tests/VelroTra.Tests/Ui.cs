/*
 * Lets tests answer modal windows in advance. Answer queues one action per expected window and
 * starts a WinForms timer, whose ticks fire while a modal loop pumps messages and hand the next
 * action to the first visible modal form not yet answered. Click and ChooseFile build such actions
 * from a button's text or a typed path. Find searches control trees, Get reads an object's fields
 * by name, and Drop discards leftover answers. NewFolder and WriteConfig give each test a fresh
 * folder and config and make that folder the working directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelroTra.Tests
{
	/// <summary>
	/// Answers the modal windows (file and folder dialogs, message boxes, the program's own
	/// dialogs) as a user would, in the order they appear, from a timer on the test's thread.
	/// </summary>
	public static class Ui
	{
		static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		/// <summary>
		/// Holds the forms already given an answer, so a form still open after its answer does not
		/// also get the next one.
		/// </summary>
		static readonly HashSet<Form> seen = new HashSet<Form>();
		static Timer timer;

		public static void Answer(params Action<Form>[] actions)
		{
			foreach (Action<Form> a in actions) answers.Enqueue(a);
			seen.Clear(); // a dialog component shows the same form again on its next ShowDialog
			if (timer == null)
			{
				// Created once and never stopped. It ticks every 200 ms on the UI thread, so
				// answers run only while that thread pumps messages.
				timer = new Timer { Interval = 200 };
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms)
					{
						// The main form is not modal and is skipped, as are hidden and already
						// answered forms.
						if (answers.Count == 0 || !f.Visible || f.Modal == false || seen.Contains(f)) continue;
						seen.Add(f);
						answers.Dequeue()(f);
						// At most one answer per tick, so the next window waits for a later tick.
						return;
					}
				};
			}
			timer.Start();
		}

		/// <summary>Drops the answers no window took and returns how many there were.</summary>
		public static int Drop()
		{
			int unused = answers.Count;
			answers.Clear();
			return unused;
		}

		public static Action<Form> Click(string text)
		{
			// Mnemonic ampersands are removed, so "&Yes" matches "Yes". With no match, Find
			// returns null and PerformClick throws.
			return f => Find<Button>(f, b => b.Text.Replace("&", "") == text).PerformClick();
		}

		public static Action<Form> ChooseFile(string path)
		{
			return f =>
			{
				// The first combo box with drop-down style is taken as the file name box where the
				// path is typed.
				Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				Click("Open")(f);
			};
		}

		/// <summary>
		/// Searches depth-first, testing each control before its children, and returns null when
		/// nothing matches.
		/// </summary>
		public static T Find<T>(Control root, Predicate<T> match) where T : Control
		{
			foreach (Control c in root.Controls)
			{
				T t = c as T;
				if (t != null && match(t)) return t;
				T inner = Find(c, match);
				if (inner != null) return inner;
			}
			return null;
		}

		public static T Get<T>(object o, string field)
		{
			// Reads public or non-public instance fields. For an unknown name GetField returns
			// null, and the call throws.
			return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		public static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "velrotra-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>Writes a config.xml with two units into a new folder, which becomes the working directory.</summary>
		public static string WriteConfig()
		{
			string dir = NewFolder();
			// The in folder is the FileDownload folder named in the config below.
			Directory.CreateDirectory(Path.Combine(dir, "in"));
			File.WriteAllText(Path.Combine(dir, "config.xml"),
@"<?xml version=""1.0"" encoding=""utf-8""?>
<Config version=""5.2"">
  <Login>user1</Login>
  <Password>pw1</Password>
  <Partneraftale>PA1</Partneraftale>
  <EVLALIOServerUrl>http://127.0.0.1:1/</EVLALIOServerUrl>
  <FileDownload>" + dir + @"/in/</FileDownload>
  <FileSendDefault>" + dir + @"/</FileSendDefault>
  <XmlSchemaCatalog>" + dir + @"/</XmlSchemaCatalog>
  <LogFilePath append=""true"" logfileName=""log.txt"">" + dir + @"/</LogFilePath>
  <SMTPServer>smtp</SMTPServer>
  <SMTPTo>to@x</SMTPTo>
  <SMTPFrom>from@x</SMTPFrom>
  <MaxEntries>10</MaxEntries>
  <XMLSchemaDataMapping>
    <MAP datastream=""U600"" evlalio=""SLSDATAU600"" method=""move"" folder=""/u600"" ManageUnique=""false"" />
  </XMLSchemaDataMapping>
  <BFK_ID>
    <ID>101</ID>
    <SQLserver>127.0.0.1,14330</SQLserver>
    <KoncernDBname>Koncern101</KoncernDBname>
    <SLSDBname>SLS101</SLSDBname>
    <NavisionDb>Nav101</NavisionDb>
    <ProcedureDb>Proc</ProcedureDb>
    <LOENGRP_ID>1</LOENGRP_ID>
  </BFK_ID>
  <BFK_ID>
    <ID>102</ID>
    <SQLserver>127.0.0.1,14330</SQLserver>
    <KoncernDBname>Koncern102</KoncernDBname>
    <SLSDBname></SLSDBname>
    <NavisionDb></NavisionDb>
    <ProcedureDb></ProcedureDb>
  </BFK_ID>
</Config>");
			// Relative paths the form uses, such as in/FilesReceived and Config.bak, then resolve
			// to this folder.
			Environment.CurrentDirectory = dir;
			return Path.Combine(dir, "config.xml");
		}
	}
}
