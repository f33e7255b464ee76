/*
 * Shows the FileInfoTabel table of a DataSet that the caller assigns to objFileinfo before the
 * form loads. The grid is read-only. The form can only close through its buttons, because the
 * Closing handler cancels any other close until bClose is set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace RalleMex.VelroTra
{
	/// <summary>
	/// Summary description for frmFileInfo.
	/// </summary>
	public class frmFileInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGridFileInfo;
        /// <summary>
        /// Set only by the two buttons; until then, the Closing handler refuses to close.
        /// </summary>
        private bool bClose;
        public DataSet objFileinfo;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnAnnuller;
		private System.Windows.Forms.Button btnGem;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Constructor for frmFileInfo class. Instantiate the GUI component.
		/// </summary>
		public frmFileInfo()
		{
			InitializeComponent();
		    bClose = false;
			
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFileInfo));
			this.dataGridFileInfo = new System.Windows.Forms.DataGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnGem = new System.Windows.Forms.Button();
			this.btnAnnuller = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridFileInfo)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridFileInfo
			// 
			this.dataGridFileInfo.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.dataGridFileInfo.DataMember = "";
			this.dataGridFileInfo.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridFileInfo.Location = new System.Drawing.Point(0, 0);
			this.dataGridFileInfo.Name = "dataGridFileInfo";
			this.dataGridFileInfo.ReadOnly = true;
			this.dataGridFileInfo.Size = new System.Drawing.Size(632, 256);
			this.dataGridFileInfo.TabIndex = 1;
			this.dataGridFileInfo.Validating += new System.ComponentModel.CancelEventHandler(this.dataGridFileInfo_Validating);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel1.Controls.Add(this.btnGem);
			this.panel1.Controls.Add(this.btnAnnuller);
			this.panel1.Location = new System.Drawing.Point(0, 256);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(632, 40);
			this.panel1.TabIndex = 4;
			// 
			// btnGem
			// 
			this.btnGem.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnGem.Location = new System.Drawing.Point(432, 8);
			this.btnGem.Name = "btnGem";
			this.btnGem.Size = new System.Drawing.Size(88, 24);
			this.btnGem.TabIndex = 4;
			this.btnGem.Text = "&Gem";
			this.btnGem.Visible = false;
			this.btnGem.Click += new System.EventHandler(this.btnGem_Click);
			// 
			// btnAnnuller
			// 
			this.btnAnnuller.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnAnnuller.Location = new System.Drawing.Point(536, 8);
			this.btnAnnuller.Name = "btnAnnuller";
			this.btnAnnuller.Size = new System.Drawing.Size(88, 24);
			this.btnAnnuller.TabIndex = 3;
			this.btnAnnuller.Text = "&Luk";
			this.btnAnnuller.Click += new System.EventHandler(this.btnAnnuller_Click);
			// 
			// frmFileInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(648, 301);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dataGridFileInfo);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmFileInfo";
			this.Text = "FileInfo";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmFileInfo_Closing);
			this.Load += new System.EventHandler(this.frmFileInfo_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridFileInfo)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void FileInfoToScreen()
		{
		    if (objFileinfo != null && objFileinfo.Tables["FileInfoTabel"] != null)
		    {
		        // Binds only when the DataSet and its FileInfoTabel table both exist; otherwise
		        // the grid is left empty.
		        dataGridFileInfo.DataSource = objFileinfo.Tables["FileInfoTabel"];
                // Makes the loaded rows the baseline, so a later RejectChanges returns to this
                // state.
                objFileinfo.AcceptChanges();    
            }
		    else
		    {
		        dataGridFileInfo.DataSource = null;
		    }
		}

		private void frmFileInfo_Load(object sender, System.EventArgs e)
		{
			FileInfoToScreen();
		}

	    private void frmFileInfo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	    {
	        if (!bClose)
	        {
	            MessageBox.Show("FileInfo lukkes med 'GEM' eller 'Annullér'");
	            e.Cancel = true;
	        }
	    }

		private void dataGridFileInfo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			objFileinfo.HasChanges();
		}

		private void btnGem_Click(object sender, System.EventArgs e)
		{
			bClose = true;
			Close();		
		}

		private void btnAnnuller_Click(object sender, System.EventArgs e)
		{
            bClose = true;
			// Rolls the DataSet back to the state accepted when the form loaded, before closing.
			objFileinfo.RejectChanges();
			Close();
		}
	}
}
