/*
 * Edits the map entries under the XMLSchemaDataMapping element of an XmlDocument that the caller
 * supplies, changing that document in place and never writing it anywhere else. Assigning
 * objCurrentDocument fills the list with each entry's datastream attribute. Selecting a list entry
 * first runs savemap, which writes the editors back into the node shown before, and then runs
 * showmap, which loads the newly selected node and enables only the fields its method uses.
 * selectedIndex and current_Map carry the shown entry between these two steps. The new and delete
 * buttons and closing the form all reuse this save-then-reload path.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace RalleMex.VelroTra
{
	/// <summary>
	/// Summary description for EditMap.
	/// </summary>
	public class EditMap : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ListBox maplist;
		private System.Windows.Forms.TextBox txtSchema;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbMethod;
		private System.Windows.Forms.TextBox txtoedup;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtxsl;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtFolder;
		private System.Windows.Forms.TextBox txtStreamConfig;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Backing field for objCurrentDocument; the caller owns this document, and every edit
		/// lands in it directly.
		/// </summary>
		private System.Xml.XmlDocument ObjCurrentDocument;
		private System.Windows.Forms.ComboBox cbDBDestination;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtDatastream;
		private System.Windows.Forms.CheckBox checkBoxManageUnique;
        private System.Windows.Forms.Button buttonDeleteBFK;
        private System.Windows.Forms.Button buttonNewBFK;
        /// <summary>
        /// The node the editors were filled from; savemap writes into this node rather than into
        /// whatever node is now selected.
        /// </summary>
        private System.Xml.XmlNode current_Map;
		/// <summary>
		/// List index of the entry shown in the editors, or -1 when none is shown; savemap does
		/// nothing while it is -1.
		/// </summary>
		private int selectedIndex;
        /// <summary>
        /// Constructor for EditMap class. Instantiate the GUI component.
        /// </summary>
		public EditMap()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditMap));
			this.maplist = new System.Windows.Forms.ListBox();
			this.txtSchema = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cbMethod = new System.Windows.Forms.ComboBox();
			this.txtoedup = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtxsl = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.txtStreamConfig = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cbDBDestination = new System.Windows.Forms.ComboBox();
			this.txtDatastream = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.checkBoxManageUnique = new System.Windows.Forms.CheckBox();
			this.buttonDeleteBFK = new System.Windows.Forms.Button();
			this.buttonNewBFK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// maplist
			// 
			this.maplist.Location = new System.Drawing.Point(8, 32);
			this.maplist.Name = "maplist";
			this.maplist.Size = new System.Drawing.Size(160, 342);
			this.maplist.TabIndex = 0;
			this.maplist.SelectedIndexChanged += new System.EventHandler(this.maplist_SelectedIndexChanged);
			// 
			// txtSchema
			// 
			this.txtSchema.Location = new System.Drawing.Point(296, 80);
			this.txtSchema.Name = "txtSchema";
			this.txtSchema.Size = new System.Drawing.Size(368, 20);
			this.txtSchema.TabIndex = 1;
			this.txtSchema.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(176, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Schema:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(176, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = "Metode:";
			// 
			// cbMethod
			// 
			this.cbMethod.Items.AddRange(new object[] {
														  "none",
														  "xsl",
														  "stream",
														  "unzip",
														  "move"});
			this.cbMethod.Location = new System.Drawing.Point(296, 104);
			this.cbMethod.Name = "cbMethod";
			this.cbMethod.Size = new System.Drawing.Size(121, 21);
			this.cbMethod.TabIndex = 5;
			this.cbMethod.SelectionChangeCommitted += new System.EventHandler(this.cbMethod_SelectionChangeCommitted);
			// 
			// txtoedup
			// 
			this.txtoedup.Location = new System.Drawing.Point(296, 56);
			this.txtoedup.Name = "txtoedup";
			this.txtoedup.Size = new System.Drawing.Size(288, 20);
			this.txtoedup.TabIndex = 6;
			this.txtoedup.Text = "";
			this.txtoedup.TextChanged += new System.EventHandler(this.txtoedup_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(176, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 23);
			this.label3.TabIndex = 7;
			this.label3.Text = "Ødup datastrømsnavn:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(176, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 23);
			this.label4.TabIndex = 9;
			this.label4.Text = "Xsl:";
			// 
			// txtxsl
			// 
			this.txtxsl.Location = new System.Drawing.Point(296, 128);
			this.txtxsl.Name = "txtxsl";
			this.txtxsl.Size = new System.Drawing.Size(368, 20);
			this.txtxsl.TabIndex = 8;
			this.txtxsl.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(176, 152);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 23);
			this.label5.TabIndex = 11;
			this.label5.Text = "DBDestination:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(176, 176);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 23);
			this.label6.TabIndex = 13;
			this.label6.Text = "Folder:";
			// 
			// txtFolder
			// 
			this.txtFolder.Location = new System.Drawing.Point(296, 176);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.Size = new System.Drawing.Size(368, 20);
			this.txtFolder.TabIndex = 12;
			this.txtFolder.Text = "";
			// 
			// txtStreamConfig
			// 
			this.txtStreamConfig.Location = new System.Drawing.Point(296, 232);
			this.txtStreamConfig.Multiline = true;
			this.txtStreamConfig.Name = "txtStreamConfig";
			this.txtStreamConfig.Size = new System.Drawing.Size(368, 136);
			this.txtStreamConfig.TabIndex = 16;
			this.txtStreamConfig.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(176, 232);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(88, 23);
			this.label8.TabIndex = 17;
			this.label8.Text = "Stream config:";
			// 
			// cbDBDestination
			// 
			this.cbDBDestination.Items.AddRange(new object[] {
															 "Koncern",
															 "SLS"});
			this.cbDBDestination.Location = new System.Drawing.Point(296, 152);
			this.cbDBDestination.Name = "cbDBDestination";
			this.cbDBDestination.Size = new System.Drawing.Size(121, 21);
			this.cbDBDestination.TabIndex = 18;
			// 
			// txtDatastream
			// 
			this.txtDatastream.Location = new System.Drawing.Point(296, 32);
			this.txtDatastream.Name = "txtDatastream";
			this.txtDatastream.Size = new System.Drawing.Size(288, 20);
			this.txtDatastream.TabIndex = 19;
			this.txtDatastream.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(176, 32);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(120, 23);
			this.label9.TabIndex = 20;
			this.label9.Text = "Navn:";
			// 
			// checkBoxManageUnique
			// 
			this.checkBoxManageUnique.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxManageUnique.Location = new System.Drawing.Point(176, 200);
			this.checkBoxManageUnique.Name = "checkBoxManageUnique";
			this.checkBoxManageUnique.Size = new System.Drawing.Size(136, 24);
			this.checkBoxManageUnique.TabIndex = 21;
			this.checkBoxManageUnique.Text = "Manage Unique";
			// 
			// buttonDeleteBFK
			// 
			this.buttonDeleteBFK.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteBFK.Image")));
			this.buttonDeleteBFK.Location = new System.Drawing.Point(32, 8);
			this.buttonDeleteBFK.Name = "buttonDeleteBFK";
			this.buttonDeleteBFK.Size = new System.Drawing.Size(21, 21);
			this.buttonDeleteBFK.TabIndex = 23;
			this.buttonDeleteBFK.Click += new System.EventHandler(this.buttonDeleteBFK_Click);
			// 
			// buttonNewBFK
			// 
			this.buttonNewBFK.Image = ((System.Drawing.Image)(resources.GetObject("buttonNewBFK.Image")));
			this.buttonNewBFK.Location = new System.Drawing.Point(8, 8);
			this.buttonNewBFK.Name = "buttonNewBFK";
			this.buttonNewBFK.Size = new System.Drawing.Size(21, 21);
			this.buttonNewBFK.TabIndex = 22;
			this.buttonNewBFK.Click += new System.EventHandler(this.buttonNewBFK_Click);
			// 
			// EditMap
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(680, 405);
			this.Controls.Add(this.buttonDeleteBFK);
			this.Controls.Add(this.buttonNewBFK);
			this.Controls.Add(this.checkBoxManageUnique);
			this.Controls.Add(this.txtDatastream);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.cbDBDestination);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.txtStreamConfig);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtFolder);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtxsl);
			this.Controls.Add(this.txtoedup);
			this.Controls.Add(this.cbMethod);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtSchema);
			this.Controls.Add(this.maplist);
			this.Controls.Add(this.label3);
			this.Name = "EditMap";
			this.Text = "Mapninger";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.EditMap_Closing);
			this.Load += new System.EventHandler(this.EditMap_Load);
			this.ResumeLayout(false);
		}
		#endregion
		public  System.Xml.XmlDocument objCurrentDocument
		{						
			get
			{ 
				return  ObjCurrentDocument; 
			}			
			// Assigning the document also rebuilds the list, so it must be set before the form is
			// used, since every handler reads it.
			set
			{
				ObjCurrentDocument = value;
				LoadForm();
			}
		}

		private void LoadForm()
		{
			// Reset before clearing, so that if Clear fires SelectedIndexChanged, savemap returns
			// early and nothing is written to a stale node.
			selectedIndex = -1;
			maplist.Items.Clear();
			foreach(XmlNode xmlNodeMap in objCurrentDocument.SelectNodes("/*/*[name()='XMLSchemaDataMapping']/*"))
			{
				// Each map element must carry a datastream attribute. Entries follow document
				// order, so list index i is the i-th child of the mapping element.
				maplist.Items.Add(xmlNodeMap.Attributes["datastream"].Value);
			}
		}

		/// <summary>
		/// Quotes a value as an XPath string literal. "a'b" has no double quote, so it becomes
		/// "a'b" wrapped in double quotes. "a'b\"c" contains both quote kinds and becomes
		/// concat('a',"'",'b"c').
		/// </summary>
		private static string XPathLiteral(string value)
		{
			if (value.IndexOf('\'') < 0)
				return "'" + value + "'";
			if (value.IndexOf('"') < 0)
				return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		private void showmap()
		{
			// Disabled first, so an empty selection leaves every editor locked.
			txtDatastream.Enabled=false;
			txtoedup.Enabled = false;
			txtSchema.Enabled = false;
			cbMethod.Enabled = false;
			txtxsl.Enabled=false;
			txtFolder.Enabled= false;
			cbDBDestination.Enabled = false;
			txtStreamConfig.Enabled=false;
			checkBoxManageUnique.Enabled=false;

			if(maplist.SelectedIndex < 0)
				return;
			string datastreamname = maplist.Items[maplist.SelectedIndex].ToString();
            // Looks the node up by name, not by position; if two maps share a name, the first one
            // in the document is shown.
            XmlNode node = objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']/*[@datastream=" + XPathLiteral(datastreamname) + "]");
			txtDatastream.Text = ReadXmlAttribute(node,"datastream");
			txtoedup.Text = ReadXmlAttribute(node,"evlalio");
			txtSchema.Text = ReadXmlAttribute(node,"schema");
			cbMethod.Text = ReadXmlAttribute(node,"method");
			txtxsl.Text = ReadXmlAttribute(node,"xsl");
			txtFolder.Text = ReadXmlAttribute(node,"folder");
			cbDBDestination.Text = ReadXmlAttribute(node,"DBDestination");
			// Child markup is shown as raw XML text for stream maps; savemap parses it back.
			txtStreamConfig.Text = node.InnerXml;
			
			string manageUnique = ReadXmlAttribute(node, "ManageUnique");
			// The comparison ignores case, so "True" or "TRUE" checks the box; a missing attribute
			// reads as "" and leaves it unchecked.
			if(manageUnique.Length > 0 && (manageUnique.ToUpper()=="TRUE"))
				checkBoxManageUnique.Checked = true;
			else
				checkBoxManageUnique.Checked = false;

			txtDatastream.Enabled=true;
			txtoedup.Enabled = true;
			txtSchema.Enabled = true;
			cbMethod.Enabled = true;
			// "none" or an unknown method leaves only name, evlalio, schema and method editable.
			switch (cbMethod.Text)
			{
				case "xsl" :
					cbDBDestination.Enabled=true;
					txtxsl.Enabled=true;
					break;
				case "unzip" :
					txtFolder.Enabled = true;
					checkBoxManageUnique.Enabled=true;
					break;
				case "move" :
					txtFolder.Enabled = true;
					checkBoxManageUnique.Enabled=true;
					break;
				case "stream" :
					cbDBDestination.Enabled=true;
					txtStreamConfig.Enabled=true;
					break;
				default:
					break;
			} 
			selectedIndex = maplist.SelectedIndex;
			current_Map = node;
		}

		private void EditMap_Load(object sender, System.EventArgs e)
		{

		}

		private string ReadXmlAttribute(System.Xml.XmlNode node, string name)
		{
			try
			{
				// A missing attribute makes the indexer return null; the resulting exception is
				// caught and becomes "", so callers never see null.
				return node.Attributes[name].Value;
			}
			catch
			{
				return "";
			}
		}

		private void WriteXmlAttribute(System.Xml.XmlNode node, string name, string value)
		{
			System.Xml.XmlAttribute xatt = node.OwnerDocument.CreateAttribute(name);
			xatt.Value=value;
			// SetNamedItem replaces an attribute of the same name or adds a new one, so repeated
			// saves never duplicate attributes.
			node.Attributes.SetNamedItem(xatt);
		}

		private void maplist_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Order matters: the editors still hold the old map's values here, and showmap would
			// overwrite them.
			savemap();
			showmap();
		}

		private void cbMethod_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Only enables fields; those enabled for the previous method stay enabled until
			// showmap runs again. Text still holds the previous method here, SelectedItem the new one.
			switch (cbMethod.SelectedItem.ToString())
			{
				case "xsl" :
					cbDBDestination.Enabled=true;
					txtxsl.Enabled=true;
					break;
				case "none" :
					break;
				case "move" :
					txtFolder.Enabled = true;
					checkBoxManageUnique.Enabled=true;
					break;
				case "unzip" :
					txtFolder.Enabled = true;
					checkBoxManageUnique.Enabled=true;
					break;
				case "stream" :
					cbDBDestination.Enabled=true;
					txtStreamConfig.Enabled=true;
					break;
				default:
					break;
			} 
		}
 
		private void savemap()
		{
			// All three guards must pass: a current selection, a previously shown entry, and its
			// node.
			if(maplist.SelectedIndex< 0)
				return;
			if(selectedIndex < 0)
				return;
			if(current_Map == null)
				return;


			WriteXmlAttribute(current_Map,"datastream",txtDatastream.Text);
			WriteXmlAttribute(current_Map,"evlalio",txtoedup.Text);
			WriteXmlAttribute(current_Map, "schema", txtSchema.Text);
			WriteXmlAttribute(current_Map, "method", cbMethod.Text);
			// Only the current method's attributes are written; attributes that belong to other
			// methods stay on the node unchanged.
			switch (cbMethod.Text)
			{
				case "xsl" :
					WriteXmlAttribute(current_Map, "DBDestination", cbDBDestination.Text);
					WriteXmlAttribute(current_Map, "xsl", txtxsl.Text);
					break;
				case "unzip" :
					WriteXmlAttribute(current_Map,"folder",txtFolder.Text);
					if (checkBoxManageUnique.Checked)
						WriteXmlAttribute(current_Map,"ManageUnique","true");
					else						
						WriteXmlAttribute(current_Map,"ManageUnique","false");
					break;
				case "move" :
					WriteXmlAttribute(current_Map,"folder",txtFolder.Text);
					if (checkBoxManageUnique.Checked)
						WriteXmlAttribute(current_Map,"ManageUnique","true");
					else						
						WriteXmlAttribute(current_Map,"ManageUnique","false");
					break;
				case "stream" :
					WriteXmlAttribute(current_Map, "DBDestination", cbDBDestination.Text);
					// Replaces all child content of the map; malformed markup is reported and the
					// previous content is put back, as a failed parse leaves part of it replaced.
					string previous = current_Map.InnerXml;
					try
					{
						current_Map.InnerXml = txtStreamConfig.Text;
					}
					catch (XmlException ex)
					{
						current_Map.InnerXml = previous;
						MessageBox.Show("Stream konfigurationen er ikke gyldig XML og blev ikke gemt: " + ex.Message, "Fejl");
					}
					break;
				default:
					break;
			} 
			// Compares the name as listed for the shown entry against the edited name. On a
			// rename, LoadForm rebuilds the list so the new name appears; this also clears the
			// selection and resets selectedIndex to -1.
			if (maplist.Items[selectedIndex].ToString() != txtDatastream.Text)
			{
				WriteXmlAttribute(current_Map,"datastream",txtDatastream.Text);
				LoadForm();
			}
		}

		private void buttonNewBFK_Click(object sender, System.EventArgs e)
		{
			// Save any changes
			savemap();

			XmlNode mappingNode = objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']");
			// A file without the mapping element gets one at the end of the root element.
			if (mappingNode == null)
				mappingNode = objCurrentDocument.DocumentElement.AppendChild(objCurrentDocument.CreateElement("XMLSchemaDataMapping"));

			// A new map starts as method "none" with placeholder names and no schema.
			XmlNode newNode = objCurrentDocument.CreateElement("MAP");
			WriteXmlAttribute(newNode,"datastream","mapnavn");
			WriteXmlAttribute(newNode,"evlalio","ødup datastrømsnavn");    
			WriteXmlAttribute(newNode,"method","none");    
			mappingNode.AppendChild(newNode);
		
			LoadForm();
		    // The new element is the last child, so it is the last list entry. Selecting it runs
		    // savemap, which is a no-op because LoadForm reset selectedIndex, and then showmap.
		    maplist.SelectedIndex = maplist.Items.Count-1;
        }

		private void buttonDeleteBFK_Click(object sender, System.EventArgs e)
		{
			// The default button is Cancel, so only an explicit Yes deletes.
			if(maplist.SelectedIndex >-1)
				if(MessageBox.Show("Er du sikker på du vil slette mapning: "+txtDatastream.Text,"Slet",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button3) == DialogResult.Yes)
				{
					// Removes the node last shown, which is the one the confirmation text named.
					current_Map.ParentNode.RemoveChild(current_Map);
					LoadForm();
					if(maplist.Items.Count > 0)
						maplist.SelectedIndex = 0;
				}
		}

		private void txtoedup_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void EditMap_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Pushes pending edits into the document on close; nothing here saves the document to
			// disk.
			savemap();
		}
	}
}
