/*
 * Modal prompt for a new number of up to five digits. The caller reads the entered text from the
 * public textNewBfkID field. OK rejects invalid input by resetting DialogResult to None, which
 * keeps the dialog open, while Cancel closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalleMex.VelroTra
{
    /// <summary>
    /// Summary description for frmAddNewBfk.
    /// </summary>
    public class frmAddNewBfk : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Public so the caller can read the raw entered text, leading zeros included, after the
        /// dialog returns.
        /// </summary>
        public System.Windows.Forms.TextBox textNewBfkID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonOK;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor for FrmAddNewBfk. Instantiate the GUI component.
        /// </summary>
        public frmAddNewBfk()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            buttonCancel = new System.Windows.Forms.Button();
            buttonOK = new System.Windows.Forms.Button();
            textNewBfkID = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(16, 56);
            label1.Name = "label1";
            label1.TabIndex = 0;
            label1.Text = "Bogføringskreds:";
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(200, 96);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Annuller";
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // buttonOK
            // 
            buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonOK.Location = new System.Drawing.Point(120, 96);
            buttonOK.Name = "buttonOK";
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            // 
            // textNewBfkID
            // 
            textNewBfkID.Location = new System.Drawing.Point(120, 56);
            textNewBfkID.Name = "textNewBfkID";
            textNewBfkID.Size = new System.Drawing.Size(152, 20);
            textNewBfkID.TabIndex = 0;
            textNewBfkID.Text = "";
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(16, 8);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(256, 48);
            label2.TabIndex = 4;
            label2.Text = "Indtast det nye bogføringskredsnummer du vil konfigurere.";
            // 
            // frmAddNewBfk
            // 
            AcceptButton = this.buttonOK;
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            CancelButton = this.buttonCancel;
            ClientSize = new System.Drawing.Size(296, 133);
            this.Controls.Add(label2);
            this.Controls.Add(textNewBfkID);
            this.Controls.Add(buttonOK);
            this.Controls.Add(buttonCancel);
            this.Controls.Add(label1);
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "frmAddNewBfk";
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ny Bogføringskreds";
            ResumeLayout(false);

        }
        #endregion

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Parsing only validates and the result is discarded; the caller reads the raw
                // text. Only digits pass: empty text, a sign, spaces, other characters or a value
                // out of Int32 range throw and land in the catch.
                System.Int32.Parse(textNewBfkID.Text, System.Globalization.NumberStyles.None);
                // Only a string of digits reaches this check. For example, "00042" passes with
                // five characters and keeps its zeros, while "123456" parses but is refused for
                // its length.
                if (textNewBfkID.Text.Length < 1 || textNewBfkID.Text.Length > 5)
                {
                    System.Windows.Forms.MessageBox.Show("Bogføringskreds skal være mindst ét cifer og maksimalt 5 cifre.");
                    // Undoes the OK button's DialogResult, so the modal dialog stays open for
                    // correction.
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                }
                else
                {
                    this.Close();
                }
            }
            catch
            {
                // Shown for any parse failure, whether the text is empty, contains non-digits, or
                // is out of range.
                System.Windows.Forms.MessageBox.Show("Bogføringskreds er ikke gyldig, bogføringskredsen er et tal mellem 00000 og 99999"); 
                this.DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
