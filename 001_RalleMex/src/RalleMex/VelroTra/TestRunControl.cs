/*
 * A user control pairing a check box with two side-by-side result icons, one for success and one
 * for failure. Setting TestResult stores the value and shows exactly one icon. Reset and ResetTest
 * hide both icons, and Reset also re-checks the box and clears the stored result.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalleMex.VelroTra
{
	public class TestRunControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckBox checkBoxTest;
		private bool    bolTestResult;
		private System.Windows.Forms.PictureBox pictureResultSucceded;
		private System.Windows.Forms.PictureBox pictureResultFailed;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TestRunControl()
		{
			// This call is required by the Windows.Forms Designer.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TestRunControl));
			this.checkBoxTest = new System.Windows.Forms.CheckBox();
			this.pictureResultSucceded = new System.Windows.Forms.PictureBox();
			this.pictureResultFailed = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// checkBoxTest
			// 
			this.checkBoxTest.Location = new System.Drawing.Point(8, 0);
			this.checkBoxTest.Name = "checkBoxTest";
			this.checkBoxTest.Size = new System.Drawing.Size(150, 25);
			this.checkBoxTest.TabIndex = 1;
			this.checkBoxTest.Text = "Test xxx";
			// 
			// pictureResultSucceded
			// 
			this.pictureResultSucceded.Image = ((System.Drawing.Image)(resources.GetObject("pictureResultSucceded.Image")));
			this.pictureResultSucceded.Location = new System.Drawing.Point(168, 2);
			this.pictureResultSucceded.Name = "pictureResultSucceded";
			this.pictureResultSucceded.Size = new System.Drawing.Size(20, 20);
			this.pictureResultSucceded.TabIndex = 2;
			this.pictureResultSucceded.TabStop = false;
			// 
			// pictureResultFailed
			// 
			this.pictureResultFailed.Image = ((System.Drawing.Image)(resources.GetObject("pictureResultFailed.Image")));
			this.pictureResultFailed.Location = new System.Drawing.Point(208, 2);
			this.pictureResultFailed.Name = "pictureResultFailed";
			this.pictureResultFailed.Size = new System.Drawing.Size(20, 20);
			this.pictureResultFailed.TabIndex = 3;
			this.pictureResultFailed.TabStop = false;
			// 
			// TestRunControl
			// 
			this.Controls.Add(this.pictureResultFailed);
			this.Controls.Add(this.pictureResultSucceded);
			this.Controls.Add(this.checkBoxTest);
			this.Name = "TestRunControl";
			this.Size = new System.Drawing.Size(240, 25);
			this.ResumeLayout(false);
		}
		#endregion

		public bool Checked
		{
			get			{return this.checkBoxTest.Checked;}
			set			{this.checkBoxTest.Checked = value;}
		}

		public bool TestResult
		{
			get			{return this.bolTestResult;}
			// The icons are refreshed on every assignment, even an unchanged one. Assigning false
			// shows the failed icon.
			set			{this.bolTestResult = value; this.RegisterTestResult();}
		}

		public string CustomText
		{
			get			{return this.checkBoxTest.Text;}
			set			{this.checkBoxTest.Text = value;}
		}

		private void RegisterTestResult()
		{
			if(this.bolTestResult)
			{
				this.pictureResultFailed.Visible	= false;
				this.pictureResultSucceded.Visible	= true;
			}
			else
			{
				this.pictureResultFailed.Visible	= true;
				this.pictureResultSucceded.Visible	= false;
			}
		}

		public void Reset()
		{
			this.pictureResultFailed.Visible	= false;
			this.pictureResultSucceded.Visible	= false;
			this.checkBoxTest.Checked			= true;
			// The field is written directly rather than through TestResult, so both icons stay
			// hidden instead of the failed icon appearing.
			this.bolTestResult					= false;
		}

		public void ResetTest()
		{
			this.pictureResultFailed.Visible	= false;
			// The check box and stored result are left as they are, so TestResult still returns
			// the last result.
			this.pictureResultSucceded.Visible	= false;
		}
	}
}
