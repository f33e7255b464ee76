/*
 * Lets an administrator edit an XML configuration file and check the settings in it. The file
 * chosen in a file dialog is loaded into two XmlDocument trees. The tabs are filled from the
 * working tree, and screen values are written back into that tree before it is saved as indented
 * UTF-8 over the same path. A state string passed to SetState sets the menu, the screen data, tab
 * visibility and the test indicators together. Accounting units are BFK_ID elements under the
 * root, matched by the text of their ID child, and only the unit named by currentBFK_ID moves
 * between screen and XML. The currentBFK_Changed flag, set by change handlers, drives the save
 * prompts on selection change and on close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Xml;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net;

using System.Data.SqlClient;


using dk.talrenix.RalleMex.EvlalioAdapter;
using dk.talrenix.RalleMex.EvlalioAdapter.ØDUPWebReference;


namespace RalleMex.VelroTra
{
	/// <summary>
	/// Description of MainForm.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Placeholder texts for the SQL test login, password and wage-group boxes; the Enter
		/// handlers clear a box only while it still holds its placeholder. WebCallTest also passes
		/// the first two to XmlHelper.GetFirstElementByName as the element names of the server
		/// login and password.
		/// </summary>
		private const string cTextBoxLoginTest = "Login";
		 private const string cTextBoxPasswordTest = "Password";
		 private const string cTextBoxAddLGrp = "Tilføj ny";
		
		/// <summary>
		/// Subfolder placed between the FileDownload value and "fileinfo.xml"; with FileDownload
		/// "C:\in" the file looked for is "C:\in\FilesReceived\fileinfo.xml".
		/// </summary>
		private const string cFilesReceived = "\\FilesReceived\\";
		
		
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemFileOpen;
		private System.Windows.Forms.MenuItem menuItemFileApply;
		private System.Windows.Forms.MenuItem menuItemFileAnnuller;
		private System.Windows.Forms.TabControl tabControlMainForm;
		private System.Windows.Forms.TabPage tabPageConfig;
		private System.Windows.Forms.TabPage tabPageTest;
		private System.Windows.Forms.OpenFileDialog openFileDialogConfig;
		 /// <summary>
		 /// Loaded from the same file as objCurrentDocument; cancel switches the working reference
		 /// back to this tree.
		 /// </summary>
		 private System.Xml.XmlDocument objOriginalLoadedDocument;
		 /// <summary>
		 /// Working tree that every edit, save and test copy is based on.
		 /// </summary>
		 private System.Xml.XmlDocument objCurrentDocument;
		
		 /// <summary>
		 /// ID text of the selected BFK_ID element; null means no unit is chosen, and
		 /// LoadBfkListBox then selects the first list entry.
		 /// </summary>
		 private string currentBFK_ID;
		
		/// <summary>
		/// Set by nearly every input's change handler, including the settings shared by all units,
		/// and cleared after each reload or save; it decides whether a save prompt appears.
		/// </summary>
		public bool currentBFK_Changed;
		
		
		private DateTime dToday = DateTime.Today;
		/// <summary>
		/// Rows read from fileinfo.xml, or null when that file is absent at load time.
		/// </summary>
		private System.Data.DataSet objFileinfo;
		 /// <summary>
		 /// Path that SaveConfig writes to and beside which Config.bak is made; the "start" state
		 /// clears it.
		 /// </summary>
		 private string CurrentFilePath;
		
		private System.Windows.Forms.ToolTip ToolTip;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItemFileOk;
		private System.Windows.Forms.TextBox textBoxLogin;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label labelEvlalioServer;
		private System.Windows.Forms.TextBox textBoxEvlalioServer;
		private System.Windows.Forms.GroupBox groupBoxGenerel;
		private System.Windows.Forms.GroupBox groupBoxSMTPServer;
		private System.Windows.Forms.Label labelSMTPFrom;
		private System.Windows.Forms.TextBox textBoxSMTPFrom;
		private System.Windows.Forms.Label labelSMTPTO;
		private System.Windows.Forms.TextBox textBoxSMTPTo;
		private System.Windows.Forms.Label labelSMTPServer;
		private System.Windows.Forms.TextBox textBoxSMTPServer;
		private System.Windows.Forms.Label labelLogin;
		private System.Windows.Forms.Label labelFileReceive;
		private System.Windows.Forms.TextBox textBoxFileReceive;
		private System.Windows.Forms.Label labelFileSend;
		private System.Windows.Forms.TextBox textBoxFileSend;
		private System.Windows.Forms.Label labelXmlCatalog;
		private System.Windows.Forms.TextBox textBoxXmlCatalog;
		private TestRunControl testRunControlEvlalioConnection;
		private TestRunControl testRunControlSQLServerConnect;
		private TestRunControl testRunControlDBKoncern;
		private TestRunControl testRunControlSLSDb;
		private System.Windows.Forms.Button buttonRunTest;
		private System.Windows.Forms.Button buttonReset;
		private System.Windows.Forms.GroupBox groupBoxTests;
		private System.Windows.Forms.GroupBox groupBoxSQLServerUserCredentials;
		private System.Windows.Forms.GroupBox groupBoxErrorMessages;
		private System.Windows.Forms.TextBox textBoxTestErrorMessages;
		private System.Windows.Forms.Label labelTestPassword;
		private System.Windows.Forms.TextBox textBoxTestPassword;
		private System.Windows.Forms.Label labelTestLogin;
		private System.Windows.Forms.TextBox textBoxTestLogin;
		private System.Windows.Forms.Button buttonFindFileReceive;
		private System.Windows.Forms.Button buttonFindFileSend;
		private System.Windows.Forms.Button buttonFindXMLCatalog;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox groupBoxSqlServer;
		private System.Windows.Forms.Label labelSLSDb;
		private System.Windows.Forms.TextBox textBoxSLSDb;
		private System.Windows.Forms.Label labelProcedureDb;
		private System.Windows.Forms.TextBox textBoxProcedureDb;
		private System.Windows.Forms.Label labelKoncernDB;
		private System.Windows.Forms.TextBox textBoxKoncernDb;
		private System.Windows.Forms.Label labelNavisionDb;
		private System.Windows.Forms.TextBox textBoxNavisionDb;
		private System.Windows.Forms.Label labelSQLServer;
		private System.Windows.Forms.TextBox textBoxSQLServer;
		private System.Windows.Forms.Label labelPartneraftale;
		private System.Windows.Forms.TextBox textBoxPartneraftale;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labelLGrp;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.ListBox listBoxLoenGrp;
		private System.Windows.Forms.TextBox textBoxAddLGrp;
		private System.Windows.Forms.Label labelBFK_ID;
		private System.Windows.Forms.TextBox textBoxBFK_ID;
        private System.Windows.Forms.ListBox lstBfk;
		private System.Windows.Forms.TabPage tabPageBfk;
		private System.Windows.Forms.Button buttonNewBFK;
		private System.Windows.Forms.Button buttonDeleteBFK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MenuItem menuItemFileLuk;
		private System.Windows.Forms.MenuItem menuItemFilerGemFileInfo;
		/// <summary>
		/// Caption of the test message group box as the designer left it, restored by reset and
		/// used as the prefix of the caption set during a run.
		/// </summary>
		private string sTest;
        private string sDefaultPeriod;
        /// <summary>
        /// When true, the delete handler also removes the current unit through SletNyBfK.
        /// </summary>
        private bool bNewBfk;
		private System.IO.FileInfo objFirstFileInfo;
		/// <summary>
		/// Marks unsaved fileinfo edits; the close handler offers to write them back.
		/// </summary>
		private bool bFileInfoChanged;
		private System.Windows.Forms.GroupBox groupBoxPaths;
		private TestRunControl testRunControlFileReceivePath;
		private TestRunControl testRunControlXmlSchemaPath;
		private TestRunControl testRunControlFileSend;
		private System.Windows.Forms.MenuItem menuItem1;
		private TestRunControl testRunControlDbNavision;
		private System.Windows.Forms.MenuItem menuItemFileInfoOpen;
		private System.Windows.Forms.MenuItem OpenMaps;
		private System.Windows.Forms.TabPage tabPageExtraDatastreams;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnDS_ZIP_Browse;
		private System.Windows.Forms.TextBox txtDS_ZIPFolder;
		
		
		private System.Windows.Forms.CheckBox cmdDS_ZIPManageUnique;
		private System.Windows.Forms.ComboBox txtDS_ZIPMetode;
		private System.Windows.Forms.GroupBox groupBox3;
		
		private System.Windows.Forms.CheckBox cmdDS_U600ManageUnique;
		private System.Windows.Forms.Button btnDS_U600_browse;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox txtDS_U600Metode;
		private System.Windows.Forms.TextBox txtDS_U600Folder;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox4;
		
		private System.Windows.Forms.CheckBox cmdDS_UNKNOWNManageUnique;
		private System.Windows.Forms.Button btnDS_UNKNOWN_Browse;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox txtDS_UNKNOWNMetode;
		private System.Windows.Forms.TextBox txtDS_UNKNOWNFolder;
		private System.Windows.Forms.Label label8;
		private TestRunControl testRunControlDbProcedure;
		private System.Windows.Forms.Label labelLogFile;
		private System.Windows.Forms.TextBox textBoxLogFile;
		private System.Windows.Forms.Button buttonFindLogFile;
        private TestRunControl testRunControlLogFilePath;
        private System.Windows.Forms.CheckBox checkBoxLogFileAppend;
		private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.TextBox textBoxLogFileName;
        private System.Windows.Forms.Label labelLogFileDatetime;
        private System.Windows.Forms.TextBox textBoxMaxEntries;
        private System.Windows.Forms.Label labelMaxEntries;
		
		/// <summary>
		/// Order matters: controls are built, the "start" state hides the tabs and disables saving,
		/// placeholders and Enter handlers are set, and only then is the form made visible and the
		/// file dialog shown, so the dialog opens before Application.Run starts the message loop.
		/// </summary>
		public MainForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// Leaves only Open enabled, hides the tab control and resets the test indicators until
			// a file is loaded.
			SetState("start");
			
			SetHelpMessages();

			// Reapplies the placeholder and subscribes the Enter handler that clears it on first
			// focus.
			this.textBoxAddLGrp.Text = MainForm.cTextBoxAddLGrp;
			this.textBoxAddLGrp.Enter += new System.EventHandler(this.textBoxAddLGrp_Enter);
			
			this.textBoxTestLogin.Text = MainForm.cTextBoxLoginTest;
			this.textBoxTestLogin.Enter += new System.EventHandler(this.textBoxTestLogin_Enter);

			this.textBoxTestPassword.Text = MainForm.cTextBoxPasswordTest;
			this.textBoxTestPassword.Enter += new System.EventHandler(this.textBoxTestPassword_Enter);
			// Captured before any test run appends a unit ID to the caption.
			sTest = this.groupBoxErrorMessages.Text;

			// Six-character year and month string taken from dToday.
			this.sDefaultPeriod = dToday.ToString("yyyyMM");
            this.bNewBfk = false;
			this.bFileInfoChanged = false;
			
			// Showing the form first gives the file dialog a visible owner window.
			this.Visible = true;
			// A cancelled or failed dialog leaves the form in "start": tabs hidden and only Open
			// enabled.
			if (LoadConfigFromDialog())
			{
				SetState("Config Loaded from Dialog");
			}
			
		}
		
		/// <summary>
		/// Replaces the ToolTip field with a new instance and attaches a Danish hint to each input,
		/// including the expected full web address format of the server URL.
		/// </summary>
		private void SetHelpMessages()
		{
			this.ToolTip = new System.Windows.Forms.ToolTip();
			this.ToolTip.SetToolTip(this.textBoxLogin,"Angiv login til ØDUP serveren.");
			this.ToolTip.SetToolTip(this.textBoxPassword,"Angiv password til ØDUP serveren.");
			this.ToolTip.SetToolTip(this.textBoxPartneraftale,"Angiv Partneraftale til ØDUP.");
			this.ToolTip.SetToolTip(this.textBoxBFK_ID,"Angiv id på den bogføringskreds der skal anvendes på ØDUP.");
			this.ToolTip.SetToolTip(this.textBoxEvlalioServer,"Angiv den fulde webadresse på ØDUP serveren. F.eks. : http://x.x.x.x/odupservices/services/odupservice.");
			this.ToolTip.SetToolTip(this.textBoxAddLGrp,"Angiv løngruppe der skal tilføjes");
			this.ToolTip.SetToolTip(this.listBoxLoenGrp ,"Oprettede løngrupper");
			this.ToolTip.SetToolTip(this.textBoxFileReceive ,"Angiv sti til det katalog der skal indholde filer hentet fra ØDUP.");
			this.ToolTip.SetToolTip(this.textBoxFileSend,"Angiv sti til det katalog fra hvilke indholdet skal sendes til ØDUP.");
			this.ToolTip.SetToolTip(this.textBoxXmlCatalog,"Angiv sti til det katalog der indeholder XML skemaer til validering og transformering af datastrømme.");
			this.ToolTip.SetToolTip(this.textBoxLogFile,"Angiv sti til den fil der indeholder Logfil.");
			this.ToolTip.SetToolTip(this.textBoxLogFileName,"Angiv navn til den fil der indeholder Logfil.");
			
			this.ToolTip.SetToolTip(this.textBoxSQLServer,"Angiv URL til SQLServeren.");
			this.ToolTip.SetToolTip(this.textBoxKoncernDb,"Angiv navn på SQL serverens Koncern database.");
			this.ToolTip.SetToolTip(this.textBoxSLSDb,"Angiv navn på SQL serverens SLS database.");
			this.ToolTip.SetToolTip(this.textBoxNavisionDb,"Angiv navn på SQL serverens Navision database.");
			this.ToolTip.SetToolTip(this.textBoxProcedureDb,"Angiv navn på SQL serverens Procedure database");

			this.ToolTip.SetToolTip(this.textBoxSMTPServer,"Angiv URL på en evt. SMTP server.");
			this.ToolTip.SetToolTip(this.textBoxSMTPTo,"Angiv til (email) på en evt. modtager af fejlbeskeder.");
			this.ToolTip.SetToolTip(this.textBoxSMTPFrom,"Angiv fra (email) på en evt. afsendt email med fejlbeskeder.");
			
			this.ToolTip.SetToolTip(this.textBoxTestLogin,"Angiv det login der skal anvendes til at teste SQL serveren.");
			this.ToolTip.SetToolTip(this.textBoxTestPassword,"Angiv det password der skal anvendes til at teste SQL serveren");
			this.ToolTip.SetToolTip(this.textBoxTestErrorMessages,"Indholdet angiver eventuelle fejlbeskeder der er opstået i forbindelse med et testforløb." );
			
			this.ToolTip.SetToolTip(this.buttonNewBFK,"Opret ny bogføringskreds");
			this.ToolTip.SetToolTip(this.buttonDeleteBFK,"Slet den valgte bogføringskreds");
	
		}
		
		
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes designer components only on explicit disposal; the base call releases the
			// form's window.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		
		/// <summary>
		/// Designer-generated layout; most text boxes share BFK_TextChanged, so typing into any of
		/// them, shared settings included, marks the configuration as changed.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemFileOpen = new System.Windows.Forms.MenuItem();
			this.menuItemFilerGemFileInfo = new System.Windows.Forms.MenuItem();
			this.menuItemFileInfoOpen = new System.Windows.Forms.MenuItem();
			this.menuItemFileOk = new System.Windows.Forms.MenuItem();
			this.menuItemFileApply = new System.Windows.Forms.MenuItem();
			this.menuItemFileAnnuller = new System.Windows.Forms.MenuItem();
			this.menuItemFileLuk = new System.Windows.Forms.MenuItem();
			this.OpenMaps = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.tabControlMainForm = new System.Windows.Forms.TabControl();
			this.tabPageBfk = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelLGrp = new System.Windows.Forms.Label();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.listBoxLoenGrp = new System.Windows.Forms.ListBox();
			this.textBoxAddLGrp = new System.Windows.Forms.TextBox();
			this.labelBFK_ID = new System.Windows.Forms.Label();
			this.textBoxBFK_ID = new System.Windows.Forms.TextBox();
			this.groupBoxSqlServer = new System.Windows.Forms.GroupBox();
			this.labelSLSDb = new System.Windows.Forms.Label();
			this.textBoxSLSDb = new System.Windows.Forms.TextBox();
			this.labelProcedureDb = new System.Windows.Forms.Label();
			this.textBoxProcedureDb = new System.Windows.Forms.TextBox();
			this.labelKoncernDB = new System.Windows.Forms.Label();
			this.textBoxKoncernDb = new System.Windows.Forms.TextBox();
			this.labelNavisionDb = new System.Windows.Forms.Label();
			this.textBoxNavisionDb = new System.Windows.Forms.TextBox();
			this.labelSQLServer = new System.Windows.Forms.Label();
			this.textBoxSQLServer = new System.Windows.Forms.TextBox();
			this.tabPageConfig = new System.Windows.Forms.TabPage();
			this.groupBoxSMTPServer = new System.Windows.Forms.GroupBox();
			this.labelSMTPFrom = new System.Windows.Forms.Label();
			this.textBoxSMTPFrom = new System.Windows.Forms.TextBox();
			this.labelSMTPTO = new System.Windows.Forms.Label();
			this.textBoxSMTPTo = new System.Windows.Forms.TextBox();
			this.labelSMTPServer = new System.Windows.Forms.Label();
			this.textBoxSMTPServer = new System.Windows.Forms.TextBox();
			this.groupBoxGenerel = new System.Windows.Forms.GroupBox();
			this.labelMaxEntries = new System.Windows.Forms.Label();
			this.textBoxMaxEntries = new System.Windows.Forms.TextBox();
			this.textBoxLogFileName = new System.Windows.Forms.TextBox();
			this.labelLogFileDatetime = new System.Windows.Forms.Label();
			this.checkBoxLogFileAppend = new System.Windows.Forms.CheckBox();
			this.buttonFindLogFile = new System.Windows.Forms.Button();
			this.textBoxLogFile = new System.Windows.Forms.TextBox();
			this.labelLogFile = new System.Windows.Forms.Label();
			this.labelPartneraftale = new System.Windows.Forms.Label();
			this.textBoxPartneraftale = new System.Windows.Forms.TextBox();
			this.buttonFindXMLCatalog = new System.Windows.Forms.Button();
			this.buttonFindFileSend = new System.Windows.Forms.Button();
			this.buttonFindFileReceive = new System.Windows.Forms.Button();
			this.labelXmlCatalog = new System.Windows.Forms.Label();
			this.textBoxXmlCatalog = new System.Windows.Forms.TextBox();
			this.labelFileSend = new System.Windows.Forms.Label();
			this.textBoxFileSend = new System.Windows.Forms.TextBox();
			this.labelFileReceive = new System.Windows.Forms.Label();
			this.textBoxFileReceive = new System.Windows.Forms.TextBox();
			this.labelEvlalioServer = new System.Windows.Forms.Label();
			this.textBoxEvlalioServer = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.labelLogin = new System.Windows.Forms.Label();
			this.textBoxLogin = new System.Windows.Forms.TextBox();
			this.tabPageTest = new System.Windows.Forms.TabPage();
			this.groupBoxPaths = new System.Windows.Forms.GroupBox();
			this.testRunControlLogFilePath = new TestRunControl();
			this.testRunControlFileSend = new TestRunControl();
			this.testRunControlFileReceivePath = new TestRunControl();
			this.testRunControlXmlSchemaPath = new TestRunControl();
			this.testRunControlEvlalioConnection = new TestRunControl();
			this.groupBoxErrorMessages = new System.Windows.Forms.GroupBox();
			this.textBoxTestErrorMessages = new System.Windows.Forms.TextBox();
			this.groupBoxSQLServerUserCredentials = new System.Windows.Forms.GroupBox();
			this.labelTestPassword = new System.Windows.Forms.Label();
			this.textBoxTestPassword = new System.Windows.Forms.TextBox();
			this.labelTestLogin = new System.Windows.Forms.Label();
			this.textBoxTestLogin = new System.Windows.Forms.TextBox();
			this.groupBoxTests = new System.Windows.Forms.GroupBox();
			this.testRunControlDbProcedure = new TestRunControl();
			this.testRunControlDBKoncern = new TestRunControl();
			this.testRunControlSQLServerConnect = new TestRunControl();
			this.testRunControlSLSDb = new TestRunControl();
			this.testRunControlDbNavision = new TestRunControl();
			this.buttonReset = new System.Windows.Forms.Button();
			this.buttonRunTest = new System.Windows.Forms.Button();
			this.tabPageExtraDatastreams = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cmdDS_UNKNOWNManageUnique = new System.Windows.Forms.CheckBox();
			this.btnDS_UNKNOWN_Browse = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.txtDS_UNKNOWNMetode = new System.Windows.Forms.ComboBox();
			this.txtDS_UNKNOWNFolder = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cmdDS_U600ManageUnique = new System.Windows.Forms.CheckBox();
			this.btnDS_U600_browse = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.txtDS_U600Metode = new System.Windows.Forms.ComboBox();
			this.txtDS_U600Folder = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cmdDS_ZIPManageUnique = new System.Windows.Forms.CheckBox();
			this.btnDS_ZIP_Browse = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.txtDS_ZIPMetode = new System.Windows.Forms.ComboBox();
			this.txtDS_ZIPFolder = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.openFileDialogConfig = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lstBfk = new System.Windows.Forms.ListBox();
			this.buttonNewBFK = new System.Windows.Forms.Button();
			this.buttonDeleteBFK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.tabControlMainForm.SuspendLayout();
			this.tabPageBfk.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBoxSqlServer.SuspendLayout();
			this.tabPageConfig.SuspendLayout();
			this.groupBoxSMTPServer.SuspendLayout();
			this.groupBoxGenerel.SuspendLayout();
			this.tabPageTest.SuspendLayout();
			this.groupBoxPaths.SuspendLayout();
			this.groupBoxErrorMessages.SuspendLayout();
			this.groupBoxSQLServerUserCredentials.SuspendLayout();
			this.groupBoxTests.SuspendLayout();
			this.tabPageExtraDatastreams.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									this.menuItemFile,
									this.menuItem1});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									this.menuItemFileOpen,
									this.menuItemFilerGemFileInfo,
									this.menuItemFileInfoOpen,
			                        this.menuItemFileOk,
			                        this.menuItemFileApply,
			                        this.menuItemFileAnnuller,
			                        this.menuItemFileLuk,
			                        this.OpenMaps});
			this.menuItemFile.Text = "Filer";
			this.menuItemFile.Select += new System.EventHandler(this.menuItemFile_Select);
			// 
			// menuItemFileOpen
			// 
			this.menuItemFileOpen.Index = 0;
			this.menuItemFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuItemFileOpen.Text = "&Åbn";
			this.menuItemFileOpen.Click += new System.EventHandler(this.menuItemFileOpen_Click_1);
			// 
			// menuItemFilerGemFileInfo
			// 
			this.menuItemFilerGemFileInfo.Index = 1;
			this.menuItemFilerGemFileInfo.Text = "Gem &FileInfo";
			this.menuItemFilerGemFileInfo.Visible = false;
			this.menuItemFilerGemFileInfo.Click += new System.EventHandler(this.menuItemFilerGemFileInfo_Click);
			// 
			// menuItemFileInfoOpen
			// 
			this.menuItemFileInfoOpen.Enabled = false;
			this.menuItemFileInfoOpen.Index = 2;
			this.menuItemFileInfoOpen.Text = "Åbn &FileInfo";
			this.menuItemFileInfoOpen.Click += new System.EventHandler(this.menuItemFileInfoOpen_Click);
			// 
			// menuItemFileOk
			// 
			this.menuItemFileOk.Index = 3;
			this.menuItemFileOk.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuItemFileOk.Text = "&Gem";
			this.menuItemFileOk.Click += new System.EventHandler(this.menuItemFileOK_Click);
			// 
			// menuItemFileApply
			// 
			this.menuItemFileApply.Index = 4;
			this.menuItemFileApply.Text = "Apply";
			this.menuItemFileApply.Visible = false;
			this.menuItemFileApply.Click += new System.EventHandler(this.menuItemFileApply_Click);
			// 
			// menuItemFileAnnuller
			// 
			this.menuItemFileAnnuller.Index = 5;
			this.menuItemFileAnnuller.Text = "Annuller";
			this.menuItemFileAnnuller.Visible = false;
			this.menuItemFileAnnuller.Click += new System.EventHandler(this.menuItemFileAnnuller_Click);
			// 
			// menuItemFileLuk
			// 
			this.menuItemFileLuk.Index = 6;
			this.menuItemFileLuk.Text = "&Luk";
			this.menuItemFileLuk.Click += new System.EventHandler(this.menuItemFileLuk_Click);
			// 
			// OpenMaps
			// 
			this.OpenMaps.Index = 7;
			this.OpenMaps.Text = "Åbn Mapninger";
			this.OpenMaps.Visible = false;
			this.OpenMaps.Click += new System.EventHandler(this.OpenMaps_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "";
			// 
			// tabControlMainForm
			// 
			this.tabControlMainForm.Controls.Add(this.tabPageBfk);
			this.tabControlMainForm.Controls.Add(this.tabPageConfig);
			this.tabControlMainForm.Controls.Add(this.tabPageTest);
			this.tabControlMainForm.Controls.Add(this.tabPageExtraDatastreams);
			this.tabControlMainForm.Location = new System.Drawing.Point(118, 12);
			this.tabControlMainForm.Name = "tabControlMainForm";
			this.tabControlMainForm.SelectedIndex = 0;
			this.tabControlMainForm.Size = new System.Drawing.Size(624, 485);
			this.tabControlMainForm.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabControlMainForm.TabIndex = 4;
			// 
			// tabPageBfk
			// 
			this.tabPageBfk.Controls.Add(this.groupBox1);
			this.tabPageBfk.Controls.Add(this.groupBoxSqlServer);
			this.tabPageBfk.Location = new System.Drawing.Point(4, 22);
			this.tabPageBfk.Name = "tabPageBfk";
			this.tabPageBfk.Size = new System.Drawing.Size(616, 459);
			this.tabPageBfk.TabIndex = 3;
			this.tabPageBfk.Text = "BFK";			
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelLGrp);
			this.groupBox1.Controls.Add(this.buttonRemove);
			this.groupBox1.Controls.Add(this.buttonAdd);
			this.groupBox1.Controls.Add(this.listBoxLoenGrp);
			this.groupBox1.Controls.Add(this.textBoxAddLGrp);
			this.groupBox1.Controls.Add(this.labelBFK_ID);
			this.groupBox1.Controls.Add(this.textBoxBFK_ID);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(600, 168);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Detaljer";
			// 
			// labelLGrp
			// 
			this.labelLGrp.Location = new System.Drawing.Point(24, 40);
			this.labelLGrp.Name = "labelLGrp";
			this.labelLGrp.Size = new System.Drawing.Size(100, 20);
			this.labelLGrp.TabIndex = 2;
			this.labelLGrp.Text = "&Løngruppe";
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point(240, 72);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(32, 23);
			this.buttonRemove.TabIndex = 6;
			this.buttonRemove.Text = "<<";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(240, 40);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(32, 23);
			this.buttonAdd.TabIndex = 4;
			this.buttonAdd.Text = ">>";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// listBoxLoenGrp
			// 
			this.listBoxLoenGrp.Location = new System.Drawing.Point(280, 40);
			this.listBoxLoenGrp.Name = "listBoxLoenGrp";
			this.listBoxLoenGrp.Size = new System.Drawing.Size(88, 56);
			this.listBoxLoenGrp.TabIndex = 5;
			// 
			// textBoxAddLGrp
			// 
			this.textBoxAddLGrp.Location = new System.Drawing.Point(136, 40);
			this.textBoxAddLGrp.Name = "textBoxAddLGrp";
			this.textBoxAddLGrp.Size = new System.Drawing.Size(96, 20);
			this.textBoxAddLGrp.TabIndex = 3;
			this.textBoxAddLGrp.Text = MainForm.cTextBoxAddLGrp;
			// 
			// labelBFK_ID
			// 
			this.labelBFK_ID.Location = new System.Drawing.Point(24, 16);
			this.labelBFK_ID.Name = "labelBFK_ID";
			this.labelBFK_ID.Size = new System.Drawing.Size(100, 20);
			this.labelBFK_ID.TabIndex = 0;
			this.labelBFK_ID.Text = "Bogføringskreds:";
			// 
			// textBoxBFK_ID
			// 
			this.textBoxBFK_ID.Location = new System.Drawing.Point(136, 16);
			this.textBoxBFK_ID.Name = "textBoxBFK_ID";
			this.textBoxBFK_ID.ReadOnly = true;
			this.textBoxBFK_ID.Size = new System.Drawing.Size(232, 20);
			this.textBoxBFK_ID.TabIndex = 1;
			this.textBoxBFK_ID.TabStop = false;
			this.textBoxBFK_ID.Text = "BFK_ID";
			this.textBoxBFK_ID.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// groupBoxSqlServer
			// 
			this.groupBoxSqlServer.Controls.Add(this.labelSLSDb);
			this.groupBoxSqlServer.Controls.Add(this.textBoxSLSDb);
			this.groupBoxSqlServer.Controls.Add(this.labelProcedureDb);
			this.groupBoxSqlServer.Controls.Add(this.textBoxProcedureDb);
			this.groupBoxSqlServer.Controls.Add(this.labelKoncernDB);
			this.groupBoxSqlServer.Controls.Add(this.textBoxKoncernDb);
			this.groupBoxSqlServer.Controls.Add(this.labelNavisionDb);
			this.groupBoxSqlServer.Controls.Add(this.textBoxNavisionDb);
			this.groupBoxSqlServer.Controls.Add(this.labelSQLServer);
			this.groupBoxSqlServer.Controls.Add(this.textBoxSQLServer);
			this.groupBoxSqlServer.Location = new System.Drawing.Point(8, 184);
			this.groupBoxSqlServer.Name = "groupBoxSqlServer";
			this.groupBoxSqlServer.Size = new System.Drawing.Size(600, 160);
			this.groupBoxSqlServer.TabIndex = 1;
			this.groupBoxSqlServer.TabStop = false;
			this.groupBoxSqlServer.Text = "Servere";
			// 
			// labelSLSDb
			// 
			this.labelSLSDb.Location = new System.Drawing.Point(24, 72);
			this.labelSLSDb.Name = "labelSLSDb";
			this.labelSLSDb.Size = new System.Drawing.Size(100, 20);
			this.labelSLSDb.TabIndex = 4;
			this.labelSLSDb.Text = "&SLSDatabase";
			// 
			// textBoxSLSDb
			// 
			this.textBoxSLSDb.Location = new System.Drawing.Point(136, 72);
			this.textBoxSLSDb.Name = "textBoxSLSDb";
			this.textBoxSLSDb.Size = new System.Drawing.Size(160, 20);
			this.textBoxSLSDb.TabIndex = 5;
			this.textBoxSLSDb.Text = "SLSDatabase";
			this.textBoxSLSDb.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelProcedureDb
			// 
			this.labelProcedureDb.Location = new System.Drawing.Point(24, 120);
			this.labelProcedureDb.Name = "labelProcedureDb";
			this.labelProcedureDb.Size = new System.Drawing.Size(110, 20);
			this.labelProcedureDb.TabIndex = 8;
			this.labelProcedureDb.Text = "&ProcedureDatabase";
			// 
			// textBoxProcedureDb
			// 
			this.textBoxProcedureDb.Location = new System.Drawing.Point(136, 120);
			this.textBoxProcedureDb.Name = "textBoxProcedureDb";
			this.textBoxProcedureDb.Size = new System.Drawing.Size(232, 20);
			this.textBoxProcedureDb.TabIndex = 9;
			this.textBoxProcedureDb.Text = "ProcedureDatabase";
			this.textBoxProcedureDb.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelKoncernDB
			// 
			this.labelKoncernDB.Location = new System.Drawing.Point(24, 48);
			this.labelKoncernDB.Name = "labelKoncernDB";
			this.labelKoncernDB.Size = new System.Drawing.Size(100, 20);
			this.labelKoncernDB.TabIndex = 2;
			this.labelKoncernDB.Text = "Kon&cernDatabase";
			// 
			// textBoxKoncernDb
			// 
			this.textBoxKoncernDb.Location = new System.Drawing.Point(136, 48);
			this.textBoxKoncernDb.Name = "textBoxKoncernDb";
			this.textBoxKoncernDb.Size = new System.Drawing.Size(160, 20);
			this.textBoxKoncernDb.TabIndex = 3;
			this.textBoxKoncernDb.Text = "KoncernDatabase";
			this.textBoxKoncernDb.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelNavisionDb
			// 
			this.labelNavisionDb.Location = new System.Drawing.Point(24, 96);
			this.labelNavisionDb.Name = "labelNavisionDb";
			this.labelNavisionDb.Size = new System.Drawing.Size(100, 20);
			this.labelNavisionDb.TabIndex = 6;
			this.labelNavisionDb.Text = "&NavisionDatabase";
			// 
			// textBoxNavisionDb
			// 
			this.textBoxNavisionDb.Location = new System.Drawing.Point(136, 96);
			this.textBoxNavisionDb.Name = "textBoxNavisionDb";
			this.textBoxNavisionDb.Size = new System.Drawing.Size(232, 20);
			this.textBoxNavisionDb.TabIndex = 7;
			this.textBoxNavisionDb.Text = "NavisionDb";
			this.textBoxNavisionDb.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelSQLServer
			// 
			this.labelSQLServer.Location = new System.Drawing.Point(24, 24);
			this.labelSQLServer.Name = "labelSQLServer";
			this.labelSQLServer.Size = new System.Drawing.Size(100, 16);
			this.labelSQLServer.TabIndex = 0;
			this.labelSQLServer.Text = "S&QLServer";
			// 
			// textBoxSQLServer
			// 
			this.textBoxSQLServer.Location = new System.Drawing.Point(136, 24);
			this.textBoxSQLServer.Name = "textBoxSQLServer";
			this.textBoxSQLServer.Size = new System.Drawing.Size(160, 20);
			this.textBoxSQLServer.TabIndex = 1;
			this.textBoxSQLServer.Text = "SQLServer";
			this.textBoxSQLServer.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// tabPageConfig
			// 
			this.tabPageConfig.Controls.Add(this.groupBoxSMTPServer);
			this.tabPageConfig.Controls.Add(this.groupBoxGenerel);
			this.tabPageConfig.Location = new System.Drawing.Point(4, 22);
			this.tabPageConfig.Name = "tabPageConfig";
			this.tabPageConfig.Size = new System.Drawing.Size(616, 459);
			this.tabPageConfig.TabIndex = 0;
			this.tabPageConfig.Text = "Fælles";
			// 
			// groupBoxSMTPServer
			// 
			this.groupBoxSMTPServer.Controls.Add(this.labelSMTPFrom);
			this.groupBoxSMTPServer.Controls.Add(this.textBoxSMTPFrom);
			this.groupBoxSMTPServer.Controls.Add(this.labelSMTPTO);
			this.groupBoxSMTPServer.Controls.Add(this.textBoxSMTPTo);
			this.groupBoxSMTPServer.Controls.Add(this.labelSMTPServer);
			this.groupBoxSMTPServer.Controls.Add(this.textBoxSMTPServer);
			this.groupBoxSMTPServer.Location = new System.Drawing.Point(8, 316);
			this.groupBoxSMTPServer.Name = "groupBoxSMTPServer";
			this.groupBoxSMTPServer.Size = new System.Drawing.Size(600, 104);
			this.groupBoxSMTPServer.TabIndex = 1;
			this.groupBoxSMTPServer.TabStop = false;
			this.groupBoxSMTPServer.Text = "SMTP Server";
			// 
			// labelSMTPFrom
			// 
			this.labelSMTPFrom.Location = new System.Drawing.Point(24, 72);
			this.labelSMTPFrom.Name = "labelSMTPFrom";
			this.labelSMTPFrom.Size = new System.Drawing.Size(72, 20);
			this.labelSMTPFrom.TabIndex = 4;
			this.labelSMTPFrom.Text = "Email From";
			// 
			// textBoxSMTPFrom
			// 
			this.textBoxSMTPFrom.Location = new System.Drawing.Point(136, 72);
			this.textBoxSMTPFrom.Name = "textBoxSMTPFrom";
			this.textBoxSMTPFrom.Size = new System.Drawing.Size(224, 20);
			this.textBoxSMTPFrom.TabIndex = 5;
			this.textBoxSMTPFrom.Text = "Email From";
			this.textBoxSMTPFrom.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelSMTPTO
			// 
			this.labelSMTPTO.Location = new System.Drawing.Point(24, 48);
			this.labelSMTPTO.Name = "labelSMTPTO";
			this.labelSMTPTO.Size = new System.Drawing.Size(80, 20);
			this.labelSMTPTO.TabIndex = 2;
			this.labelSMTPTO.Text = "Email To";
			// 
			// textBoxSMTPTo
			// 
			this.textBoxSMTPTo.Location = new System.Drawing.Point(136, 48);
			this.textBoxSMTPTo.Name = "textBoxSMTPTo";
			this.textBoxSMTPTo.Size = new System.Drawing.Size(224, 20);
			this.textBoxSMTPTo.TabIndex = 3;
			this.textBoxSMTPTo.Text = "Email To";
			this.textBoxSMTPTo.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelSMTPServer
			// 
			this.labelSMTPServer.Location = new System.Drawing.Point(24, 24);
			this.labelSMTPServer.Name = "labelSMTPServer";
			this.labelSMTPServer.Size = new System.Drawing.Size(100, 20);
			this.labelSMTPServer.TabIndex = 0;
			this.labelSMTPServer.Text = "SMTPServer";
			// 
			// textBoxSMTPServer
			// 
			this.textBoxSMTPServer.Location = new System.Drawing.Point(136, 24);
			this.textBoxSMTPServer.Name = "textBoxSMTPServer";
			this.textBoxSMTPServer.Size = new System.Drawing.Size(224, 20);
			this.textBoxSMTPServer.TabIndex = 1;
			this.textBoxSMTPServer.Text = "SMTPServer";
			this.textBoxSMTPServer.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// groupBoxGenerel
			// 
			this.groupBoxGenerel.Controls.Add(this.labelMaxEntries);
			this.groupBoxGenerel.Controls.Add(this.textBoxMaxEntries);
			this.groupBoxGenerel.Controls.Add(this.textBoxLogFileName);
			this.groupBoxGenerel.Controls.Add(this.labelLogFileDatetime);
			this.groupBoxGenerel.Controls.Add(this.checkBoxLogFileAppend);
			this.groupBoxGenerel.Controls.Add(this.buttonFindLogFile);
			this.groupBoxGenerel.Controls.Add(this.textBoxLogFile);
			this.groupBoxGenerel.Controls.Add(this.labelLogFile);
			this.groupBoxGenerel.Controls.Add(this.labelPartneraftale);
			this.groupBoxGenerel.Controls.Add(this.textBoxPartneraftale);
			this.groupBoxGenerel.Controls.Add(this.buttonFindXMLCatalog);
			this.groupBoxGenerel.Controls.Add(this.buttonFindFileSend);
			this.groupBoxGenerel.Controls.Add(this.buttonFindFileReceive);
			this.groupBoxGenerel.Controls.Add(this.labelXmlCatalog);
			this.groupBoxGenerel.Controls.Add(this.textBoxXmlCatalog);
			this.groupBoxGenerel.Controls.Add(this.labelFileSend);
			this.groupBoxGenerel.Controls.Add(this.textBoxFileSend);
			this.groupBoxGenerel.Controls.Add(this.labelFileReceive);
			this.groupBoxGenerel.Controls.Add(this.textBoxFileReceive);
			this.groupBoxGenerel.Controls.Add(this.labelEvlalioServer);
			this.groupBoxGenerel.Controls.Add(this.textBoxEvlalioServer);
			this.groupBoxGenerel.Controls.Add(this.labelPassword);
			this.groupBoxGenerel.Controls.Add(this.textBoxPassword);
			this.groupBoxGenerel.Controls.Add(this.labelLogin);
			this.groupBoxGenerel.Controls.Add(this.textBoxLogin);
			this.groupBoxGenerel.Location = new System.Drawing.Point(8, 8);
			this.groupBoxGenerel.Name = "groupBoxGenerel";
			this.groupBoxGenerel.Size = new System.Drawing.Size(600, 302);
			this.groupBoxGenerel.TabIndex = 0;
			this.groupBoxGenerel.TabStop = false;
			this.groupBoxGenerel.Text = "Generelt";
			// 
			// labelMaxEntries
			// 
			this.labelMaxEntries.Location = new System.Drawing.Point(24, 137);
			this.labelMaxEntries.Name = "labelMaxEntries";
			this.labelMaxEntries.Size = new System.Drawing.Size(100, 20);
			this.labelMaxEntries.TabIndex = 23;
			this.labelMaxEntries.Text = "Max. antal poster";
			// 
			// textBoxMaxEntries
			// 
			this.textBoxMaxEntries.Location = new System.Drawing.Point(136, 134);
			this.textBoxMaxEntries.Name = "textBoxMaxEntries";
			this.textBoxMaxEntries.Size = new System.Drawing.Size(68, 20);
			this.textBoxMaxEntries.TabIndex = 22;
			this.textBoxMaxEntries.Text = "80000";
			// 
			// textBoxLogFileName
			// 
			this.textBoxLogFileName.Location = new System.Drawing.Point(137, 267);
			this.textBoxLogFileName.Name = "textBoxLogFileName";
			this.textBoxLogFileName.Size = new System.Drawing.Size(290, 20);
			this.textBoxLogFileName.TabIndex = 20;
			this.textBoxLogFileName.Text = "LogFileName";
			this.textBoxLogFileName.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelLogFileDatetime
			// 
			this.labelLogFileDatetime.Location = new System.Drawing.Point(24, 267);
			this.labelLogFileDatetime.Name = "labelLogFileDatetime";
			this.labelLogFileDatetime.Size = new System.Drawing.Size(80, 20);
			this.labelLogFileDatetime.TabIndex = 21;
			this.labelLogFileDatetime.Text = "LogFileName";
			// 
			// checkBoxLogFileAppend
			// 
			this.checkBoxLogFileAppend.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxLogFileAppend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.checkBoxLogFileAppend.Location = new System.Drawing.Point(450, 267);
			this.checkBoxLogFileAppend.Name = "checkBoxLogFileAppend";
			this.checkBoxLogFileAppend.Size = new System.Drawing.Size(110, 24);
			this.checkBoxLogFileAppend.TabIndex = 21;
			this.checkBoxLogFileAppend.Text = "LogFile append";
			this.checkBoxLogFileAppend.CheckedChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// buttonFindLogFile
			// 
			this.buttonFindLogFile.Location = new System.Drawing.Point(568, 243);
			this.buttonFindLogFile.Name = "buttonFindLogFile";
			this.buttonFindLogFile.Size = new System.Drawing.Size(24, 20);
			this.buttonFindLogFile.TabIndex = 19;
			this.buttonFindLogFile.Text = "...";
			this.buttonFindLogFile.Click += new System.EventHandler(this.buttonFindLogFile_Click);
			// 
			// textBoxLogFile
			// 
			this.textBoxLogFile.Location = new System.Drawing.Point(136, 243);
			this.textBoxLogFile.Name = "textBoxLogFile";
			this.textBoxLogFile.Size = new System.Drawing.Size(424, 20);
			this.textBoxLogFile.TabIndex = 18;
			this.textBoxLogFile.Text = "LogFileCatalog";
			this.textBoxLogFile.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelLogFile
			// 
			this.labelLogFile.Location = new System.Drawing.Point(24, 243);
			this.labelLogFile.Name = "labelLogFile";
			this.labelLogFile.Size = new System.Drawing.Size(100, 20);
			this.labelLogFile.TabIndex = 17;
			this.labelLogFile.Text = "LogFileCatalog";
			// 
			// labelPartneraftale
			// 
			this.labelPartneraftale.Location = new System.Drawing.Point(24, 24);
			this.labelPartneraftale.Name = "labelPartneraftale";
			this.labelPartneraftale.Size = new System.Drawing.Size(100, 20);
			this.labelPartneraftale.TabIndex = 0;
			this.labelPartneraftale.Text = "Partneraftale";
			// 
			// textBoxPartneraftale
			// 
			this.textBoxPartneraftale.Location = new System.Drawing.Point(136, 24);
			this.textBoxPartneraftale.Name = "textBoxPartneraftale";
			this.textBoxPartneraftale.Size = new System.Drawing.Size(232, 20);
			this.textBoxPartneraftale.TabIndex = 1;
			this.textBoxPartneraftale.Text = "Partneraftale";
			this.textBoxPartneraftale.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// buttonFindXMLCatalog
			// 
			this.buttonFindXMLCatalog.Location = new System.Drawing.Point(568, 219);
			this.buttonFindXMLCatalog.Name = "buttonFindXMLCatalog";
			this.buttonFindXMLCatalog.Size = new System.Drawing.Size(24, 20);
			this.buttonFindXMLCatalog.TabIndex = 16;
			this.buttonFindXMLCatalog.Text = "...";
			this.buttonFindXMLCatalog.Click += new System.EventHandler(this.buttonFindXMLCatalog_Click);
			// 
			// buttonFindFileSend
			// 
			this.buttonFindFileSend.Location = new System.Drawing.Point(568, 195);
			this.buttonFindFileSend.Name = "buttonFindFileSend";
			this.buttonFindFileSend.Size = new System.Drawing.Size(24, 20);
			this.buttonFindFileSend.TabIndex = 13;
			this.buttonFindFileSend.Text = "...";
			this.buttonFindFileSend.Click += new System.EventHandler(this.buttonFindFileSend_Click);
			// 
			// buttonFindFileReceive
			// 
			this.buttonFindFileReceive.Location = new System.Drawing.Point(568, 171);
			this.buttonFindFileReceive.Name = "buttonFindFileReceive";
			this.buttonFindFileReceive.Size = new System.Drawing.Size(24, 20);
			this.buttonFindFileReceive.TabIndex = 10;
			this.buttonFindFileReceive.Text = "...";
			this.buttonFindFileReceive.Click += new System.EventHandler(this.buttonFindFileReceive_Click);
			// 
			// labelXmlCatalog
			// 
			this.labelXmlCatalog.Location = new System.Drawing.Point(24, 219);
			this.labelXmlCatalog.Name = "labelXmlCatalog";
			this.labelXmlCatalog.Size = new System.Drawing.Size(100, 20);
			this.labelXmlCatalog.TabIndex = 14;
			this.labelXmlCatalog.Text = "XmlCatalog";
			// 
			// textBoxXmlCatalog
			// 
			this.textBoxXmlCatalog.Location = new System.Drawing.Point(136, 219);
			this.textBoxXmlCatalog.Name = "textBoxXmlCatalog";
			this.textBoxXmlCatalog.Size = new System.Drawing.Size(424, 20);
			this.textBoxXmlCatalog.TabIndex = 15;
			this.textBoxXmlCatalog.Text = "XmlCatalog";
			this.textBoxXmlCatalog.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelFileSend
			// 
			this.labelFileSend.Location = new System.Drawing.Point(24, 195);
			this.labelFileSend.Name = "labelFileSend";
			this.labelFileSend.Size = new System.Drawing.Size(100, 16);
			this.labelFileSend.TabIndex = 11;
			this.labelFileSend.Text = "FileSend";
			// 
			// textBoxFileSend
			// 
			this.textBoxFileSend.Location = new System.Drawing.Point(136, 195);
			this.textBoxFileSend.Name = "textBoxFileSend";
			this.textBoxFileSend.Size = new System.Drawing.Size(424, 20);
			this.textBoxFileSend.TabIndex = 12;
			this.textBoxFileSend.Text = "FileSend";
			this.textBoxFileSend.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelFileReceive
			// 
			this.labelFileReceive.Location = new System.Drawing.Point(24, 171);
			this.labelFileReceive.Name = "labelFileReceive";
			this.labelFileReceive.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.labelFileReceive.Size = new System.Drawing.Size(100, 16);
			this.labelFileReceive.TabIndex = 8;
			this.labelFileReceive.Text = "FileReceive";
			// 
			// textBoxFileReceive
			// 
			this.textBoxFileReceive.Location = new System.Drawing.Point(136, 171);
			this.textBoxFileReceive.Name = "textBoxFileReceive";
			this.textBoxFileReceive.Size = new System.Drawing.Size(424, 20);
			this.textBoxFileReceive.TabIndex = 9;
			this.textBoxFileReceive.Text = "FileReceive";
			this.textBoxFileReceive.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelEvlalioServer
			// 
			this.labelEvlalioServer.Location = new System.Drawing.Point(24, 96);
			this.labelEvlalioServer.Name = "labelEvlalioServer";
			this.labelEvlalioServer.Size = new System.Drawing.Size(100, 20);
			this.labelEvlalioServer.TabIndex = 6;
			this.labelEvlalioServer.Text = "ØdupServer";
			// 
			// textBoxEvlalioServer
			// 
			this.textBoxEvlalioServer.Location = new System.Drawing.Point(136, 96);
			this.textBoxEvlalioServer.Name = "textBoxEvlalioServer";
			this.textBoxEvlalioServer.Size = new System.Drawing.Size(424, 20);
			this.textBoxEvlalioServer.TabIndex = 7;
			this.textBoxEvlalioServer.Text = "ØdupServer";
			this.textBoxEvlalioServer.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(24, 72);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(100, 20);
			this.labelPassword.TabIndex = 4;
			this.labelPassword.Text = MainForm.cTextBoxPasswordTest;
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(136, 72);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(232, 20);
			this.textBoxPassword.TabIndex = 5;
			this.textBoxPassword.Text = MainForm.cTextBoxPasswordTest;
			this.textBoxPassword.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// labelLogin
			// 
			this.labelLogin.Location = new System.Drawing.Point(24, 48);
			this.labelLogin.Name = "labelLogin";
			this.labelLogin.Size = new System.Drawing.Size(100, 20);
			this.labelLogin.TabIndex = 2;
			this.labelLogin.Text = "Ødup Login";
			// 
			// textBoxLogin
			// 
			this.textBoxLogin.Location = new System.Drawing.Point(136, 48);
			this.textBoxLogin.Name = "textBoxLogin";
			this.textBoxLogin.Size = new System.Drawing.Size(232, 20);
			this.textBoxLogin.TabIndex = 3;
			this.textBoxLogin.Text = MainForm.cTextBoxLoginTest;
			this.textBoxLogin.TextChanged += new System.EventHandler(this.BFK_TextChanged);
			// 
			// tabPageTest
			// 
			this.tabPageTest.Controls.Add(this.groupBoxPaths);
			this.tabPageTest.Controls.Add(this.groupBoxErrorMessages);
			this.tabPageTest.Controls.Add(this.groupBoxSQLServerUserCredentials);
			this.tabPageTest.Controls.Add(this.groupBoxTests);
			this.tabPageTest.Controls.Add(this.buttonReset);
			this.tabPageTest.Controls.Add(this.buttonRunTest);
			this.tabPageTest.Location = new System.Drawing.Point(4, 22);
			this.tabPageTest.Name = "tabPageTest";
			this.tabPageTest.Size = new System.Drawing.Size(616, 459);
			this.tabPageTest.TabIndex = 2;
			this.tabPageTest.Text = "Test";

			// 
			// groupBoxPaths
			// 
			this.groupBoxPaths.Controls.Add(this.testRunControlLogFilePath);
			this.groupBoxPaths.Controls.Add(this.testRunControlFileSend);
			this.groupBoxPaths.Controls.Add(this.testRunControlFileReceivePath) ;
			this.groupBoxPaths.Controls.Add(this.testRunControlXmlSchemaPath);
			this.groupBoxPaths.Controls.Add(this.testRunControlEvlalioConnection);
			this.groupBoxPaths.Location = new System.Drawing.Point(8, 8);
			this.groupBoxPaths.Name = "groupBoxPaths";
			this.groupBoxPaths.Size = new System.Drawing.Size(256, 144);
			this.groupBoxPaths.TabIndex = 5;
			this.groupBoxPaths.TabStop = false;
			this.groupBoxPaths.Text = "Sti tests";
			// 
			// testRunControlLogFilePath
			// 
			this.testRunControlLogFilePath.Checked = false;
			this.testRunControlLogFilePath.CustomText = "LogFile Path";
			this.testRunControlLogFilePath.Location = new System.Drawing.Point(8, 88);
			this.testRunControlLogFilePath.Name = "testRunControlLogFilePath";
			this.testRunControlLogFilePath.Size = new System.Drawing.Size(240, 22);
			this.testRunControlLogFilePath.TabIndex = 6;
			this.testRunControlLogFilePath.TestResult = false;
			// 
			// testRunControlFileSend
			// 
			this.testRunControlFileSend.Checked = true;
			this.testRunControlFileSend.CustomText = "File send Path";
			this.testRunControlFileSend.Location = new System.Drawing.Point(8, 64);
			this.testRunControlFileSend.Name = "testRunControlFileSend";
			this.testRunControlFileSend.Size = new System.Drawing.Size(240, 22);
			this.testRunControlFileSend.TabIndex = 5;
			this.testRunControlFileSend.TestResult = true;
			// 
			// testRunControlFileReceivePath
			// 
			this.testRunControlFileReceivePath.Checked = true;
			this.testRunControlFileReceivePath.CustomText = "File receive path";
			this.testRunControlFileReceivePath.Location = new System.Drawing.Point(8, 40);
			this.testRunControlFileReceivePath.Name = "testRunControlFileReceivePath";
			this.testRunControlFileReceivePath.Size = new System.Drawing.Size(240, 22);
			this.testRunControlFileReceivePath.TabIndex = 4;
			this.testRunControlFileReceivePath.TestResult = false;
			// 
			// testRunControlXmlSchemaPath
			// 
			this.testRunControlXmlSchemaPath.Checked = false;
			this.testRunControlXmlSchemaPath.CustomText = "XmlSchemaPath";
			this.testRunControlXmlSchemaPath.Location = new System.Drawing.Point(8, 16);
			this.testRunControlXmlSchemaPath.Name = "testRunControlXmlSchemaPath";
			this.testRunControlXmlSchemaPath.Size = new System.Drawing.Size(240, 22);
			this.testRunControlXmlSchemaPath.TabIndex = 3;
			this.testRunControlXmlSchemaPath.TestResult = false;
			// 
			// testRunControlEvlalioConnection
			// 
			this.testRunControlEvlalioConnection.Checked = false;
			this.testRunControlEvlalioConnection.CustomText = "Ødup network forb.";
			this.testRunControlEvlalioConnection.Location = new System.Drawing.Point(8, 112);
			this.testRunControlEvlalioConnection.Name = "testRunControlEvlalioConnection";
			this.testRunControlEvlalioConnection.Size = new System.Drawing.Size(240, 22);
			this.testRunControlEvlalioConnection.TabIndex = 3;
			this.testRunControlEvlalioConnection.TestResult = true;
			// 
			// groupBoxErrorMessages
			// 
			this.groupBoxErrorMessages.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.groupBoxErrorMessages.Controls.Add(this.textBoxTestErrorMessages);
			this.groupBoxErrorMessages.Location = new System.Drawing.Point(280, 8);
			this.groupBoxErrorMessages.Name = "groupBoxErrorMessages";
			this.groupBoxErrorMessages.Size = new System.Drawing.Size(328, 413);
			this.groupBoxErrorMessages.TabIndex = 4;
			this.groupBoxErrorMessages.TabStop = false;
			this.groupBoxErrorMessages.Text = "Test meddelelser ";
			// 
			// textBoxTestErrorMessages
			// 
			this.textBoxTestErrorMessages.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textBoxTestErrorMessages.Location = new System.Drawing.Point(8, 24);
			this.textBoxTestErrorMessages.Multiline = true;
			this.textBoxTestErrorMessages.Name = "textBoxTestErrorMessages";
			this.textBoxTestErrorMessages.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxTestErrorMessages.Size = new System.Drawing.Size(312, 381);
			this.textBoxTestErrorMessages.TabIndex = 0;
			this.textBoxTestErrorMessages.TabStop = false;
			this.textBoxTestErrorMessages.Text = "None";
			// 
			// groupBoxSQLServerUserCredentials
			// 
			this.groupBoxSQLServerUserCredentials.Controls.Add(this.labelTestPassword);
			this.groupBoxSQLServerUserCredentials.Controls.Add(this.textBoxTestPassword);
			this.groupBoxSQLServerUserCredentials.Controls.Add(this.labelTestLogin);
			this.groupBoxSQLServerUserCredentials.Controls.Add(this.textBoxTestLogin);
			this.groupBoxSQLServerUserCredentials.Location = new System.Drawing.Point(8, 152);
			this.groupBoxSQLServerUserCredentials.Name = "groupBoxSQLServerUserCredentials";
			this.groupBoxSQLServerUserCredentials.Size = new System.Drawing.Size(256, 78);
			this.groupBoxSQLServerUserCredentials.TabIndex = 0;
			this.groupBoxSQLServerUserCredentials.TabStop = false;
			this.groupBoxSQLServerUserCredentials.Text = "SQLServer Brugerkoder";
			// 
			// labelTestPassword
			// 
			this.labelTestPassword.Location = new System.Drawing.Point(16, 48);
			this.labelTestPassword.Name = "labelTestPassword";
			this.labelTestPassword.Size = new System.Drawing.Size(72, 20);
			this.labelTestPassword.TabIndex = 2;
			this.labelTestPassword.Text = MainForm.cTextBoxPasswordTest;
			// 
			// textBoxTestPassword
			// 
			this.textBoxTestPassword.Location = new System.Drawing.Point(88, 48);
			this.textBoxTestPassword.Name = "textBoxTestPassword";
			this.textBoxTestPassword.PasswordChar = '*';
			this.textBoxTestPassword.Size = new System.Drawing.Size(152, 20);
			this.textBoxTestPassword.TabIndex = 3;
			this.textBoxTestPassword.Text = MainForm.cTextBoxPasswordTest;
			// 
			// labelTestLogin
			// 
			this.labelTestLogin.Location = new System.Drawing.Point(16, 24);
			this.labelTestLogin.Name = "labelTestLogin";
			this.labelTestLogin.Size = new System.Drawing.Size(72, 20);
			this.labelTestLogin.TabIndex = 0;
			this.labelTestLogin.Text = "SQLLogin";
			// 
			// textBoxTestLogin
			// 
			this.textBoxTestLogin.Location = new System.Drawing.Point(88, 24);
			this.textBoxTestLogin.Name = "textBoxTestLogin";
			this.textBoxTestLogin.Size = new System.Drawing.Size(152, 20);
			this.textBoxTestLogin.TabIndex = 1;
			this.textBoxTestLogin.Text = MainForm.cTextBoxLoginTest;
			// 
			// groupBoxTests
			// 
			this.groupBoxTests.Controls.Add(this.testRunControlDbProcedure);
			this.groupBoxTests.Controls.Add(this.testRunControlDBKoncern);
			this.groupBoxTests.Controls.Add(this.testRunControlSQLServerConnect);
			this.groupBoxTests.Controls.Add(this.testRunControlSLSDb);
			this.groupBoxTests.Controls.Add(this.testRunControlDbNavision);
			this.groupBoxTests.Location = new System.Drawing.Point(8, 240);
			this.groupBoxTests.Name = "groupBoxTests";
			this.groupBoxTests.Size = new System.Drawing.Size(256, 150);
			this.groupBoxTests.TabIndex = 1;
			this.groupBoxTests.TabStop = false;
			this.groupBoxTests.Text = "Database tests";			
			// 
			// testRunControlDbProcedure
			// 
			this.testRunControlDbProcedure.Checked = true;
			this.testRunControlDbProcedure.CustomText = "Procedure con.";
			this.testRunControlDbProcedure.Location = new System.Drawing.Point(8, 116);
			this.testRunControlDbProcedure.Name = "testRunControlDbProcedure";
			this.testRunControlDbProcedure.Size = new System.Drawing.Size(240, 22);
			this.testRunControlDbProcedure.TabIndex = 10;
			this.testRunControlDbProcedure.TestResult = false;
			// 
			// testRunControlDBKoncern
			// 
			this.testRunControlDBKoncern.Checked = true;
			this.testRunControlDBKoncern.CustomText = "Koncern con.";
			this.testRunControlDBKoncern.Location = new System.Drawing.Point(8, 41);
			this.testRunControlDBKoncern.Name = "testRunControlDBKoncern";
			this.testRunControlDBKoncern.Size = new System.Drawing.Size(240, 22);
			this.testRunControlDBKoncern.TabIndex = 5;
			this.testRunControlDBKoncern.TestResult = true;
			// 
			// testRunControlSQLServerConnect
			// 
			this.testRunControlSQLServerConnect.Checked = true;
			this.testRunControlSQLServerConnect.CustomText = "SQLServer con.";
			this.testRunControlSQLServerConnect.Location = new System.Drawing.Point(8, 16);
			this.testRunControlSQLServerConnect.Name = "testRunControlSQLServerConnect";
			this.testRunControlSQLServerConnect.Size = new System.Drawing.Size(240, 22);
			this.testRunControlSQLServerConnect.TabIndex = 4;
			this.testRunControlSQLServerConnect.TestResult = true;
			// 
			// testRunControlSLSDb
			// 
			this.testRunControlSLSDb.Checked = true;
			this.testRunControlSLSDb.CustomText = "SLS con.";
			this.testRunControlSLSDb.Location = new System.Drawing.Point(8, 66);
			this.testRunControlSLSDb.Name = "testRunControlSLSDb";
			this.testRunControlSLSDb.Size = new System.Drawing.Size(240, 22);
			this.testRunControlSLSDb.TabIndex = 6;
			this.testRunControlSLSDb.TestResult = true;
			// 
			// testRunControlDbNavision
			// 
			this.testRunControlDbNavision.Checked = true;
			this.testRunControlDbNavision.CustomText = "Navision con.";
			this.testRunControlDbNavision.Location = new System.Drawing.Point(8, 91);
			this.testRunControlDbNavision.Name = "testRunControlDbNavision";
			this.testRunControlDbNavision.Size = new System.Drawing.Size(240, 22);
			this.testRunControlDbNavision.TabIndex = 9;
			this.testRunControlDbNavision.TestResult = false;
			// 
			// buttonReset
			// 
			this.buttonReset.Location = new System.Drawing.Point(184, 392);
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.Size = new System.Drawing.Size(75, 23);
			this.buttonReset.TabIndex = 3;
			this.buttonReset.Text = "N&ulstil";
			this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
			// 
			// buttonRunTest
			// 
			this.buttonRunTest.Location = new System.Drawing.Point(16, 392);
			this.buttonRunTest.Name = "buttonRunTest";
			this.buttonRunTest.Size = new System.Drawing.Size(75, 23);
			this.buttonRunTest.TabIndex = 2;
			this.buttonRunTest.Text = "S&tart";
			this.buttonRunTest.Click += new System.EventHandler(this.buttonRunTest_Click);
			// 
			// tabPageExtraDatastreams
			// 
			this.tabPageExtraDatastreams.Controls.Add(this.groupBox4);
			this.tabPageExtraDatastreams.Controls.Add(this.groupBox3);
			this.tabPageExtraDatastreams.Controls.Add(this.groupBox2);
			this.tabPageExtraDatastreams.Location = new System.Drawing.Point(4, 22);
			this.tabPageExtraDatastreams.Name = "tabPageExtraDatastreams";
			this.tabPageExtraDatastreams.Size = new System.Drawing.Size(616, 459);
			this.tabPageExtraDatastreams.TabIndex = 4;
			this.tabPageExtraDatastreams.Text = "Datastrømme";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.cmdDS_UNKNOWNManageUnique);
			this.groupBox4.Controls.Add(this.btnDS_UNKNOWN_Browse);
			this.groupBox4.Controls.Add(this.label7);
			this.groupBox4.Controls.Add(this.txtDS_UNKNOWNMetode);
			this.groupBox4.Controls.Add(this.txtDS_UNKNOWNFolder);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Location = new System.Drawing.Point(8, 216);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(592, 104);
			this.groupBox4.TabIndex = 4;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Ukendt datastrømsnavn";
			// 
			// cmdDS_UNKNOWNManageUnique
			// 
			this.cmdDS_UNKNOWNManageUnique.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdDS_UNKNOWNManageUnique.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdDS_UNKNOWNManageUnique.Location = new System.Drawing.Point(8, 72);
			this.cmdDS_UNKNOWNManageUnique.Name = "cmdDS_UNKNOWNManageUnique";
			this.cmdDS_UNKNOWNManageUnique.Size = new System.Drawing.Size(112, 24);
			this.cmdDS_UNKNOWNManageUnique.TabIndex = 12;
			this.cmdDS_UNKNOWNManageUnique.Text = "Manage Unique:";
			this.cmdDS_UNKNOWNManageUnique.CheckedChanged += new System.EventHandler(this.cmdDS_UNKNOWNManageUnique_CheckedChanged);
			// 
			// btnDS_UNKNOWN_Browse
			// 
			this.btnDS_UNKNOWN_Browse.Location = new System.Drawing.Point(552, 48);
			this.btnDS_UNKNOWN_Browse.Name = "btnDS_UNKNOWN_Browse";
			this.btnDS_UNKNOWN_Browse.Size = new System.Drawing.Size(24, 20);
			this.btnDS_UNKNOWN_Browse.TabIndex = 11;
			this.btnDS_UNKNOWN_Browse.Text = "...";
			this.btnDS_UNKNOWN_Browse.Click += new System.EventHandler(this.btnDS_UNKNOWN_Browse_Click);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 48);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(56, 23);
			this.label7.TabIndex = 3;
			this.label7.Text = "Folder:";
			// 
			// txtDS_UNKNOWNMetode
			// 
			this.txtDS_UNKNOWNMetode.Items.AddRange(new object[] {
			                                       	"none",
			                                       	"unzip",
			                                       	"move"});
			this.txtDS_UNKNOWNMetode.Location = new System.Drawing.Point(104, 24);
			this.txtDS_UNKNOWNMetode.Name = "txtDS_UNKNOWNMetode";
			this.txtDS_UNKNOWNMetode.Size = new System.Drawing.Size(72, 21);
			this.txtDS_UNKNOWNMetode.TabIndex = 2;
			this.txtDS_UNKNOWNMetode.Text = "move";
			this.txtDS_UNKNOWNMetode.SelectedIndexChanged += new System.EventHandler(this.txtDS_UNKNOWNMetode_SelectedIndexChanged);
			// 
			// txtDS_UNKNOWNFolder
			// 
			this.txtDS_UNKNOWNFolder.Location = new System.Drawing.Point(104, 48);
			this.txtDS_UNKNOWNFolder.Name = "txtDS_UNKNOWNFolder";
			this.txtDS_UNKNOWNFolder.Size = new System.Drawing.Size(440, 20);
			this.txtDS_UNKNOWNFolder.TabIndex = 1;
			this.txtDS_UNKNOWNFolder.TextChanged += new System.EventHandler(this.txtDS_UNKNOWNFolder_TextChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 23);
			this.label8.TabIndex = 0;
			this.label8.Text = "Metode:";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cmdDS_U600ManageUnique);
			this.groupBox3.Controls.Add(this.btnDS_U600_browse);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.txtDS_U600Metode);
			this.groupBox3.Controls.Add(this.txtDS_U600Folder);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Location = new System.Drawing.Point(8, 112);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(592, 104);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "SLSDATA U600";
			// 
			// cmdDS_U600ManageUnique
			// 
			this.cmdDS_U600ManageUnique.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdDS_U600ManageUnique.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdDS_U600ManageUnique.Location = new System.Drawing.Point(8, 72);
			this.cmdDS_U600ManageUnique.Name = "cmdDS_U600ManageUnique";
			this.cmdDS_U600ManageUnique.Size = new System.Drawing.Size(112, 24);
			this.cmdDS_U600ManageUnique.TabIndex = 12;
			this.cmdDS_U600ManageUnique.Text = "Manage Unique:";
			this.cmdDS_U600ManageUnique.CheckedChanged += new System.EventHandler(this.cmdDS_U600ManageUnique_CheckedChanged);
			// 
			// btnDS_U600_browse
			// 
			this.btnDS_U600_browse.Location = new System.Drawing.Point(552, 48);
			this.btnDS_U600_browse.Name = "btnDS_U600_browse";
			this.btnDS_U600_browse.Size = new System.Drawing.Size(24, 20);
			this.btnDS_U600_browse.TabIndex = 11;
			this.btnDS_U600_browse.Text = "...";
			this.btnDS_U600_browse.Click += new System.EventHandler(this.btnDS_U600_browse_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 23);
			this.label5.TabIndex = 3;
			this.label5.Text = "Folder:";
			// 
			// txtDS_U600Metode
			// 
			this.txtDS_U600Metode.Items.AddRange(new object[] {
			                                     	"none",
			                                     	"unzip",
			                                     	"move"});
			this.txtDS_U600Metode.Location = new System.Drawing.Point(104, 24);
			this.txtDS_U600Metode.Name = "txtDS_U600Metode";
			this.txtDS_U600Metode.Size = new System.Drawing.Size(72, 21);
			this.txtDS_U600Metode.TabIndex = 2;
			this.txtDS_U600Metode.Text = "move";
			this.txtDS_U600Metode.SelectedIndexChanged += new System.EventHandler(this.txtDS_U600Metode_SelectedIndexChanged);
			// 
			// txtDS_U600Folder
			// 
			this.txtDS_U600Folder.Location = new System.Drawing.Point(104, 48);
			this.txtDS_U600Folder.Name = "txtDS_U600Folder";
			this.txtDS_U600Folder.Size = new System.Drawing.Size(440, 20);
			this.txtDS_U600Folder.TabIndex = 1;
			this.txtDS_U600Folder.TextChanged += new System.EventHandler(this.txtDS_U600Folder_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 23);
			this.label6.TabIndex = 0;
			this.label6.Text = "Metode:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cmdDS_ZIPManageUnique);
			this.groupBox2.Controls.Add(this.btnDS_ZIP_Browse);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.txtDS_ZIPMetode);
			this.groupBox2.Controls.Add(this.txtDS_ZIPFolder);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(592, 104);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Zip-format";
			// 
			// cmdDS_ZIPManageUnique
			// 
			this.cmdDS_ZIPManageUnique.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdDS_ZIPManageUnique.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdDS_ZIPManageUnique.Location = new System.Drawing.Point(8, 72);
			this.cmdDS_ZIPManageUnique.Name = "cmdDS_ZIPManageUnique";
			this.cmdDS_ZIPManageUnique.Size = new System.Drawing.Size(112, 24);
			this.cmdDS_ZIPManageUnique.TabIndex = 12;
			this.cmdDS_ZIPManageUnique.Text = "Manage Unique:";
			this.cmdDS_ZIPManageUnique.CheckedChanged += new System.EventHandler(this.cmdDS_ZIPManageUnique_CheckedChanged);
			// 
			// btnDS_ZIP_Browse
			// 
			this.btnDS_ZIP_Browse.Location = new System.Drawing.Point(552, 48);
			this.btnDS_ZIP_Browse.Name = "btnDS_ZIP_Browse";
			this.btnDS_ZIP_Browse.Size = new System.Drawing.Size(24, 20);
			this.btnDS_ZIP_Browse.TabIndex = 11;
			this.btnDS_ZIP_Browse.Text = "...";
			this.btnDS_ZIP_Browse.Click += new System.EventHandler(this.btnDS_ZIP_Browse_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "Folder:";
			// 
			// txtDS_ZIPMetode
			// 
			this.txtDS_ZIPMetode.Items.AddRange(new object[] {
			                                    	"none",
			                                    	"unzip",
			                                    	"move"});
			this.txtDS_ZIPMetode.Location = new System.Drawing.Point(104, 24);
			this.txtDS_ZIPMetode.Name = "txtDS_ZIPMetode";
			this.txtDS_ZIPMetode.Size = new System.Drawing.Size(72, 21);
			this.txtDS_ZIPMetode.TabIndex = 2;
			this.txtDS_ZIPMetode.Text = "unzip";
			this.txtDS_ZIPMetode.SelectedIndexChanged += new System.EventHandler(this.txtDS_ZIPMetode_SelectedIndexChanged);
			// 
			// txtDS_ZIPFolder
			// 
			this.txtDS_ZIPFolder.Location = new System.Drawing.Point(104, 48);
			this.txtDS_ZIPFolder.Name = "txtDS_ZIPFolder";
			this.txtDS_ZIPFolder.Size = new System.Drawing.Size(440, 20);
			this.txtDS_ZIPFolder.TabIndex = 1;
			this.txtDS_ZIPFolder.TextChanged += new System.EventHandler(this.txtDS_ZIPFolder_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 23);
			this.label3.TabIndex = 0;
			this.label3.Text = "Metode:";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(303, 180);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(212, 50);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// lstBfk
			// 
			this.lstBfk.Location = new System.Drawing.Point(0, 48);
			this.lstBfk.Name = "lstBfk";
			this.lstBfk.Size = new System.Drawing.Size(112, 394);
			this.lstBfk.TabIndex = 3;
			this.lstBfk.SelectedIndexChanged += new System.EventHandler(this.lstBfk_SelectedIndexChanged);
			// 
			// buttonNewBFK
			// 
			this.buttonNewBFK.Image = ((System.Drawing.Image)(resources.GetObject("buttonNewBFK.Image")));
			this.buttonNewBFK.Location = new System.Drawing.Point(0, 0);
			this.buttonNewBFK.Name = "buttonNewBFK";
			this.buttonNewBFK.Size = new System.Drawing.Size(21, 21);
			this.buttonNewBFK.TabIndex = 0;
			this.buttonNewBFK.Click += new System.EventHandler(this.buttonNewBFK_Click);
			// 
			// buttonDeleteBFK
			// 
			this.buttonDeleteBFK.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeleteBFK.Image")));
			this.buttonDeleteBFK.Location = new System.Drawing.Point(24, 0);
			this.buttonDeleteBFK.Name = "buttonDeleteBFK";
			this.buttonDeleteBFK.Size = new System.Drawing.Size(21, 21);
			this.buttonDeleteBFK.TabIndex = 1;
			this.buttonDeleteBFK.Click += new System.EventHandler(this.buttonDeleteBFK_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 30);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "&Bogføringskredse:";
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(551, 448);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(200, 20);
			this.labelVersion.TabIndex = 5;
			this.labelVersion.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// MainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(760, 478);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.buttonDeleteBFK);
			this.Controls.Add(this.buttonNewBFK);
			this.Controls.Add(this.lstBfk);
			this.Controls.Add(this.tabControlMainForm);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(776,517);
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(776,517);
			this.Name = "MainForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Ødup Ns 9.0 administrator tool";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.tabControlMainForm.ResumeLayout(false);
			this.tabPageBfk.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBoxSqlServer.ResumeLayout(false);
			this.groupBoxSqlServer.PerformLayout();
			this.tabPageConfig.ResumeLayout(false);
			this.groupBoxSMTPServer.ResumeLayout(false);
			this.groupBoxSMTPServer.PerformLayout();
			this.groupBoxGenerel.ResumeLayout(false);
			this.groupBoxGenerel.PerformLayout();
			this.tabPageTest.ResumeLayout(false);
			this.groupBoxPaths.ResumeLayout(false);
			this.groupBoxErrorMessages.ResumeLayout(false);
			this.groupBoxErrorMessages.PerformLayout();
			this.groupBoxSQLServerUserCredentials.ResumeLayout(false);
			this.groupBoxSQLServerUserCredentials.PerformLayout();
			this.groupBoxTests.ResumeLayout(false);
			this.tabPageExtraDatastreams.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			// Runs the message loop on this thread; the constructor has already shown the file
			// dialog by this point.
			Application.Run(new MainForm());
		}
		
		/// <summary>
		/// Fans one state name out to the menu, screen data, tab and test setters; each one
		/// switches on the same strings and ignores names it does not list.
		/// </summary>
		private void SetState(string State)
		{
			// Runs first so that "start" clears CurrentFilePath before anything else reads it.
			this.SetMenuState(State);
			this.SetScreenDataState(State);
			this.SetTabState(State);
			this.SetTestState(State);
		}
		
		/// <summary>
		/// Only "start" disables saving; the other three known states enable all four items, and an
		/// unknown name leaves the menu as it was.
		/// </summary>
		private void SetMenuState(string State)
		{
			switch (State)
			{
				case "start" :
					this.menuItemFileAnnuller.Enabled = false;
					this.menuItemFileApply.Enabled = false;
					this.menuItemFileOk.Enabled = false ;
					this.menuItemFileOpen.Enabled = true;
					this.CurrentFilePath = "";
					break;
				
				case "Config Loaded from Dialog" : 
					this.menuItemFileAnnuller.Enabled = true;
					this.menuItemFileApply.Enabled = true;
					this.menuItemFileOk.Enabled = true ;
					this.menuItemFileOpen.Enabled = true;
					break;
					
				case "Annuller":
					this.menuItemFileAnnuller.Enabled = true;
					this.menuItemFileApply.Enabled = true;
					this.menuItemFileOk.Enabled = true ;
					this.menuItemFileOpen.Enabled = true;
					break;
				
				case "Saved" :
					this.menuItemFileAnnuller.Enabled = true;
					this.menuItemFileApply.Enabled = true;
					this.menuItemFileOk.Enabled = true ;
					this.menuItemFileOpen.Enabled = true;
					break;
			}
		}
		
		/// <summary>
		/// The default branch hides the editor, so any state name not listed here leaves the tabs
		/// invisible.
		/// </summary>
		private void SetTabState(string State)
		{
			switch (State)
			{
				case "start" : 
					this.tabControlMainForm.Visible = false;
					break;
				
				case "Config Loaded from Dialog" :
					this.tabControlMainForm.Visible = true;
					break;
				
				case "Annuller"  :		
					this.tabControlMainForm.Visible = true;
					break;
				
				case "Saved" :
					this.tabControlMainForm.Visible = true;
					break;
				
				default :
					this.tabControlMainForm.Visible = false;
					break;
			}
		}
		
		/// <summary>
		/// Redraws every field from objCurrentDocument; "start" is not listed, so the designer
		/// placeholder texts stay until a file is loaded.
		/// </summary>
		private void SetScreenDataState(string State)
		{
			switch(State)
			{
				case "Config Loaded from Dialog" :
					this.ConfigToScreen();
					this.FileInfoToScreen();
					break;
				
				case "Annuller" :
					this.ConfigToScreen();
					this.FileInfoToScreen();
					break;
				
				case "Saved" :
					this.ConfigToScreen();
					this.FileInfoToScreen();
					break;
				
			}
		}
		
		/// <summary>
		/// "Saved" is not listed, so test results stay visible after a save.
		/// </summary>
		private void SetTestState(string State)
		{
			switch(State)
			{
				case "start" :
					this.ResetTestField();
					break;
				
				case "Config Loaded from Dialog" :
					this.ResetTestField();
					break;
				
				case "Annuller" :
					this.ResetTestField();
					break;
			}
			
		}
		
		
		
		/// <summary>
		/// Returns true only when a file was chosen and both trees were loaded; cancelling returns
		/// false, and any exception, including XML parse errors, is shown in a message box and also
		/// returns false.
		/// </summary>
		private bool LoadConfigFromDialog()
		{
			try
			{
				// The dialog opens at the drive root each time, and RestoreDirectory puts the
				// process working directory back after it closes.
				this.openFileDialogConfig.InitialDirectory = "c:\\" ;
		        this.openFileDialogConfig.Filter = "xml files (*.xml)|*.xml";
		        this.openFileDialogConfig.FilterIndex = 1;
		        this.openFileDialogConfig.CheckFileExists = true;
		        this.openFileDialogConfig.CheckPathExists = true;
		        this.openFileDialogConfig.RestoreDirectory = true;
		        this.openFileDialogConfig.Title = "Vælg konfigurationsfil (config.xml)";
				
   				if(this.openFileDialogConfig.ShowDialog(this) == DialogResult.OK) 
		        {
		        	this.CurrentFilePath = openFileDialogConfig.FileName;
		            // CheckFileExists already stops the dialog from accepting a missing file; this
		            // check covers a file removed before it is read.
		            System.IO.FileInfo File = new System.IO.FileInfo(this.CurrentFilePath);
		            if (File.Exists)
		            {
		            	this.objFirstFileInfo = File;
		            	// Clearing the selection and the change flag makes the later list rebuild
		            	// pick the first accounting unit of the new file without offering to save
		            	// the previous file's screen into it.
		            	this.currentBFK_ID = null;
		            	this.currentBFK_Changed = false;
						LoadAllFromConfig(this.CurrentFilePath);
						
		            	return true;
			        }
			        else
			        {
			        	throw new Exception("File dos not exists: " + this.CurrentFilePath);
			        }
		        }
		        return false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Unable to load file: " + ex.ToString() );
				return false;
			}
		}
		
		/// <summary>
		/// Loads the file twice to get two separate trees, one kept as loaded and one for editing.
		/// </summary>
		private void LoadAllFromConfig(string File)
		{
			this.objOriginalLoadedDocument = new XmlDocument();
			this.objCurrentDocument = new XmlDocument();
			this.objOriginalLoadedDocument.Load(File);
			this.objCurrentDocument.Load(File);
		}
		
		/// <summary>
		/// Runs each time the File menu is selected, enabling the fileinfo item only while
		/// FilesReceived\fileinfo.xml exists; the folder comes from the FileDownload element in the
		/// tree, not from the unsaved text box.
		/// </summary>
		private void SetFileInfoXmlMenu()
		{
			if (this.objCurrentDocument != null)
			{
				System.IO.FileInfo FICheck = new FileInfo(XmlHelper.GetFirstElementByName("FileDownload", this.objCurrentDocument) + cFilesReceived + "fileinfo.xml" );
				if (FICheck.Exists)
				{
					this.menuItemFileInfoOpen.Enabled = true; 
				}
				else
				{
					// Drops any loaded rows once the file is gone.
					this.objFileinfo = null;
					this.menuItemFileInfoOpen.Enabled = false;
				}
			} 
		}
		
		/// <summary>
		/// Reads a fresh DataSet on each call, so changes held in an earlier DataSet are replaced.
		/// </summary>
		private void LoadFileInfoXml()
		{
			
			System.IO.FileInfo FI = new FileInfo(XmlHelper.GetFirstElementByName("FileDownload", this.objCurrentDocument) + cFilesReceived + "fileinfo.xml" );
			if (FI.Exists)
			{
				this.objFileinfo = new DataSet();
				this.objFileinfo.ReadXml(FI.FullName);
			}
			else
			{
				this.objFileinfo = null;
			}
			
		}
		
		private void ReloadFromCurrentConfig()
		{
			
		}
		
		/// <summary>
		/// Opdatere fileinfo.xml fra fileinfoen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItemFilerGemFileInfo_Click(object sender, System.EventArgs e)
		{
			// Writes to fileinfo.xml directly under the FileDownload value, without the
			// FilesReceived segment used elsewhere, and only when that file exists; the flag is
			// cleared either way.
			string RecPath = XmlHelper.GetFirstElementByName("FileDownload", this.objCurrentDocument);
			System.IO.FileInfo FI = new FileInfo(RecPath + "fileinfo.xml" );
			if (FI.Exists)
			{
				int PathLen = RecPath.LastIndexOf("\\");
				string RootPath = RecPath.Substring(0, PathLen + 1);
				
				// Commits pending row edits so the table's row states are unchanged after the
				// write.
				if (this.objFileinfo.Tables != null && this.objFileinfo.Tables["FileInfoTabel"] != null)
				{
					this.objFileinfo.Tables["FileInfoTabel"].AcceptChanges();
				}
				
				this.objFileinfo.WriteXml(FI.FullName);
				this.objFirstFileInfo = FI;
			}
			this.bFileInfoChanged = false;
			
		}
		
		/// <summary>
		/// Rewrites FilesReceived\fileinfo.xml only when it already exists; no file is created
		/// here.
		/// </summary>
		private void UpdateFileInfo()
		{
			string RecPath = XmlHelper.GetFirstElementByName("FileDownload", this.objCurrentDocument);
			RecPath = RecPath + cFilesReceived;
			System.IO.FileInfo FI = new FileInfo(RecPath + "fileinfo.xml" );
			if (FI.Exists)
			{
				int PathLen = RecPath.LastIndexOf("\\");
				string RootPath = RecPath.Substring(0, PathLen + 1);
				this.objFileinfo.Tables["FileInfoTabel"].AcceptChanges();
				this.objFileinfo.WriteXml(FI.FullName);
			}
		}
		
		
		/// <summary>
		/// Copies screen text into the working tree: shared settings first, then the LogFilePath
		/// attributes, then the selected unit. Settings whose element is absent are skipped, so no
		/// new elements are created here.
		/// </summary>
		private void UpdateConfig()
		{
			this.UpdateOrdinaryElement(this.objCurrentDocument , "/*/*[name()='Login']", "textBoxLogin");
			this.UpdateOrdinaryElement(this.objCurrentDocument , "/*/*[name()='Partneraftale']", "textBoxPartneraftale");
			this.UpdateOrdinaryElement(this.objCurrentDocument , "/*/*[name()='EVLALIOServerUrl']", "textBoxEvlalioServer");
			this.UpdateOrdinaryElement(this.objCurrentDocument , "/*/*[name()='FileDownload']", "textBoxFileReceive");
			this.UpdateOrdinaryElement(this.objCurrentDocument , "/*/*[name()='FileSendDefault']", "textBoxFileSend");
			this.UpdateOrdinaryElement(this.objCurrentDocument , "/*/*[name()='Password']", "textBoxPassword");
			this.UpdateOrdinaryElement(this.objCurrentDocument , "/*/*[name()='XmlSchemaCatalog']", "textBoxXmlCatalog");
		    this.UpdateOrdinaryElement(this.objCurrentDocument , "/*/*[name()='LogFilePath']", "textBoxLogFile");
		    this.UpdateOrdinaryElement(this.objCurrentDocument , "/*/*[name()='SMTPServer']", "textBoxSMTPServer");
			this.UpdateOrdinaryElement(this.objCurrentDocument , "/*/*[name()='SMTPTo']", "textBoxSMTPTo");
            this.UpdateOrdinaryElement(this.objCurrentDocument, "/*/*[name()='SMTPFrom']", "textBoxSMTPFrom");
            this.UpdateOrdinaryElement(this.objCurrentDocument, "/*/*[name()='MaxEntries']", "textBoxMaxEntries");

		    // Writes the append flag and log file name as attributes of the LogFilePath element
		    // written just above.
		    this.WriteLogFileAppendAndName();
		    
		    // Opdatering af specifik bfk node
			if (this.currentBFK_ID != null && !this.currentBFK_ID.Equals(""))
			{
				
				// Linear search by ID text; the loop increments i once more after a match, so the
				// match is nl[i-1]. A match at index 0 leaves i at 1.
				XmlNodeList nl = this.objCurrentDocument.SelectNodes("/*/*[name()='BFK_ID']");
				int i = 0;
				bool bFound = false;
				while ( i < nl.Count && !bFound)
				{
					// A BFK_ID element without an ID child makes this line throw
					// NullReferenceException.
					if (nl[i].SelectSingleNode("*[name()='ID']").InnerText == this.currentBFK_ID)
					{
						bFound = true;
					}
					i++;
				}
				
				if (!bFound)
				{
					MessageBox.Show("Bogføringskreds blev ikke fundet i konfigurations filen." , "Fejl");
				}
				else
				{
					XmlNode bfkNode = nl[i-1];
					// The ID box is read-only, so this writes back the ID that was loaded.
					this.UpdateOrdinaryElement(bfkNode , "*[name()='ID']", "textBoxBFK_ID");
					this.UpdateOrdinaryElement(bfkNode , "*[name()='SQLserver']", "textBoxSQLServer");
					this.UpdateOrdinaryElement(bfkNode , "*[name()='KoncernDBname']", "textBoxKoncernDb");
					this.UpdateOrdinaryElement(bfkNode , "*[name()='SLSDBname']", "textBoxSLSDb");
					this.UpdateOrdinaryElement(bfkNode , "*[name()='NavisionDb']", "textBoxNavisionDb");
					this.UpdateOrdinaryElement(bfkNode , "*[name()='ProcedureDb']", "textBoxProcedureDb");
					// Replaces every LOENGRP_ID child with one element per list entry, appended
					// after the unit's other children.
					this.UpdateListBoxElement(	this.objCurrentDocument,
													bfkNode, 
													"*[name()='LOENGRP_ID']" ,
													"LOENGRP_ID", 
													"listBoxLoenGrp"
												);
					
					// save fysisk
					FileInfo fi = new FileInfo(CurrentFilePath);
					// Moves the file on disk aside before SaveConfig writes a new one; with
					// "C:\cfg\config.xml" the backup is "C:\cfg\Config.bak", and an older backup
					// is deleted first. This only happens when a unit is selected.
					if (fi.Exists)
					{
						int PathLen = CurrentFilePath.LastIndexOf("\\");
						string RootPath = CurrentFilePath.Substring(0, PathLen + 1);
						string sbakfilename = RootPath + "Config.bak";
						if (File.Exists(sbakfilename))
						{
							File.Delete(sbakfilename);
						}
						fi.MoveTo(sbakfilename);
					}
				}
			}
		}
		
		/// <summary>
		/// Order matters: UpdateConfig may move the current file to Config.bak, the data stream
		/// attributes are then written into the tree, and only after that is the file recreated. If
		/// writing fails after the move, the previous content is left only in Config.bak.
		/// </summary>
		private void SaveConfig()
		{
			this.UpdateConfig();
			this.writedatastreams   ();
			
			// XmlTextWriter creates or overwrites the file, and the Indented setting puts each
			// element on its own line.
			XmlTextWriter w = new XmlTextWriter(this.CurrentFilePath , Encoding.UTF8);
			w.Formatting = Formatting.Indented;
			this.objCurrentDocument.Save(w);
			w.Close();
		}
		
		/// <summary>
		/// Finds the control by Name through FindControl and evaluates the XPath against the given
		/// node, which lets the same helper write into the whole document or into one BFK_ID
		/// element. A missing control or node is silently skipped.
		/// </summary>
		private void UpdateOrdinaryElement(XmlNode doc , string xpath, string TargetScreenObject)
		{
			Control sourceControl = FindControl(TargetScreenObject, this);
			if (sourceControl != null)
			{
				XmlNode Node = doc.SelectSingleNode(xpath);
				if (Node != null) 
				{
					Node.InnerText = sourceControl.Text;	
				}
			}
		}
		
		/// <summary>
		/// Writes staticValue followed by the control text, for example "abc" plus "123" gives
		/// "abc123".
		/// </summary>
		private void UpdateOrdinaryElementWithStaticPart(XmlNode doc, string staticValue, string xpath, string TargetScreenObject)
		{
			Control sourceControl = FindControl(TargetScreenObject, this);
			if (sourceControl != null)
			{
				XmlNode Node = doc.SelectSingleNode(xpath);
				if (Node != null) 
				{
					Node.InnerText = staticValue + sourceControl.Text;
				}
			}
		}
		
		/// <summary>
		/// Removes the existing child elements matched by the XPath and adds one childName element
		/// per list box item, in list order. The document argument must own parentNode, because it
		/// creates the new elements.
		/// </summary>
		private void UpdateListBoxElement(XmlDocument doc ,XmlNode parentNode, string xpath, string childName, string TargetScreenObject)
		{
			//check if previous exists, remove and then add new ones.
			XmlNodeList nl = parentNode.SelectNodes(xpath);
			for (int i = 0;i < nl.Count;i++)
			{
				parentNode.RemoveChild(nl[i]);
			}
			
			// A name matching no control leaves listBox null, and reading Items then throws
			// NullReferenceException.
			ListBox listBox = (ListBox)FindControl(TargetScreenObject, this);
			for (int i = 0; i < listBox.Items.Count ; i++)
			{
				XmlElement child = doc.CreateElement(childName);
				child.InnerText = Convert.ToString(listBox.Items[i]);
				parentNode.AppendChild(child);
			}
		}
		
		/// <summary>
		/// A successful load redraws every field and resets the tests through the loaded state.
		/// </summary>
		private void menuItemFileOpen_Click_1(object sender, System.EventArgs e)
		{
			if (LoadConfigFromDialog())
			{
				this.SetState("Config Loaded from Dialog");
			}
		}
		
		/// <summary>
		/// Gem runs the same save as the hidden Apply item.
		/// </summary>
		private void menuItemFileOK_Click(object sender, System.EventArgs e)
		{
			this.menuItemFileApply_Click(sender, e);
		}
		
		/// <summary>
		/// Saves the tree and clears the change flag, so closing does not ask again.
		/// </summary>
		private void menuItemFileApply_Click(object sender, System.EventArgs e)
		{
			this.SaveConfig();
			this.currentBFK_Changed = false;
		}
		
		/// <summary>
		/// Makes a copy of the tree as it was loaded from disk the working tree, so later edits
		/// leave the loaded tree as it is, and redraws the screen from it through the "Annuller" state.
		/// </summary>
		private void menuItemFileAnnuller_Click(object sender, System.EventArgs e)
		{
			this.objCurrentDocument = (XmlDocument)this.objOriginalLoadedDocument.Clone();
			this.ReloadFromCurrentConfig();
			this.SetState("Annuller");
		}
		
		/// <summary>
		/// Closing raises MainForm_Closing, which offers to save pending edits.
		/// </summary>
		private void menuItemFileLuk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		
		// Set screen elems from Files
		private void ConfigToScreen()
		{
			// Fills the unit list first, then the shared fields, version, log attributes and data
			// streams, then the selected unit. The flag is cleared last because each Text
			// assignment above fires a change handler that sets it.
			this.LoadBfkListBox();
			
			this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='Login']",					"textBoxLogin");
			this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='Partneraftale']",				"textBoxPartneraftale");
			this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='EVLALIOServerUrl']",			"textBoxEvlalioServer");
			this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='FileDownload']",				"textBoxFileReceive");
			this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='FileSendDefault']",			"textBoxFileSend");
			this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='Password']",					"textBoxPassword");
			this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='XmlSchemaCatalog']",			"textBoxXmlCatalog");
		    this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='LogFilePath']",				"textBoxLogFile");
			this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='SMTPServer']",				"textBoxSMTPServer");
			this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='SMTPTo']",					"textBoxSMTPTo");
			this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='SMTPFrom']",					"textBoxSMTPFrom");
            this.TransferXMLValueToSingleScreenControl(this.objCurrentDocument, "/*/*[name()='MaxEntries']", "textBoxMaxEntries");

            // Reads the version attribute from the root element for the label.
            this.ReadVersionNumber();
		    this.ReadLogFileAppendAndName();
		    
		    // Runs after the shared fields, because its defaults are built from the receive folder
		    // text box.
		    this.readdatastreams();
			
			// Bfk
			this.BfkToScreen();
			
			this.currentBFK_Changed = false;

		}

        private void ReadVersionNumber()
        {
            // Finder elementet
            string sElementName = "Config";
            // Only a root element named Config yields a version; a missing attribute gives
            // "Version  " followed by nothing.
            string sValue;

            XmlNode Node = this.objCurrentDocument.SelectSingleNode("/*[name()='" + sElementName + "']");
            if (Node != null)
            {
                sValue = ReadXmlAttribute(Node, "version");
                this.labelVersion.Text = "Version  " + sValue;
            }
            else
            {
                this.labelVersion.Text = "Ukendt version";
            }
        
        }
		
		private void ReadLogFileAppendAndName()
		{
			// Finder elementet
			string sElementName = "LogFilePath";
			// A missing append attribute or any value other than "true", in any case, unchecks the
			// box; "True" checks it and "yes" does not.
			string sValue;
			
			XmlNode Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='" + sElementName + "']");
			if (Node != null)
			{
				sValue = this.ReadXmlAttribute(Node, "append");
				if (sValue.Length > 0 && sValue.ToUpper() == "TRUE")
				{
					this.checkBoxLogFileAppend.Checked = true;
				}
				else
				{
					this.checkBoxLogFileAppend.Checked = false;
				}	
				sValue = this.ReadXmlAttribute(Node, "logfileName");
				if (sValue.Length > 0)
				{
                    this.textBoxLogFileName.Text = sValue;
				}
				else
				{
                    this.textBoxLogFileName.Text = "";
				}
			}
			else
			{
				this.checkBoxLogFileAppend.Checked = false;
                this.textBoxLogFileName.Text = "";

			}
		}
		
		private void WriteLogFileAppendAndName()
		{
			// Finder elementet
			string sElementName = "LogFilePath";
			
			// Writes lowercase "true" or "false", which the reader accepts, plus the file name;
			// nothing is written when LogFilePath is absent.
			XmlNode Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='" + sElementName + "']");
			if (Node != null)
			{
				this.WriteXmlAttribute(Node, "append", 			(this.checkBoxLogFileAppend.Checked ? "true" : "false"));
                this.WriteXmlAttribute(Node, "logfileName", this.textBoxLogFileName.Text);
			}
		}
		
		/// <summary>
		/// Each of three data streams is a child of XMLSchemaDataMapping matched by its datastream
		/// attribute. When a child is missing, defaults fill the screen: ZIP-FORMAT gets "unzip",
		/// U600 and UNKNOWN get "move", ManageUnique is checked, and the folder is the receive
		/// folder plus "Zip", "U600" or "UNKNOWN".
		/// </summary>
		private void readdatastreams()
		{
			string DS = "ZIP-FORMAT";
			string temp;
			
			XmlNode Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']/*[@datastream='" + DS + "']");
			if (Node != null)
			{
				// A missing attribute reads as an empty string, so the combo box text and folder
				// become empty rather than the defaults.
				this.txtDS_ZIPMetode.Text = this.ReadXmlAttribute(Node, "method"); 
				this.txtDS_ZIPFolder.Text = this.ReadXmlAttribute(Node, "folder"); 
				temp = this.ReadXmlAttribute(Node, "ManageUnique");
				if (temp.Length > 0 && temp.ToUpper() == "TRUE")
				{
					this.cmdDS_ZIPManageUnique.Checked = true;
				}
				else
				{
					this.cmdDS_ZIPManageUnique.Checked = false;
				}
			}
			else
			{
				this.txtDS_ZIPMetode.Text = "unzip";
				// Path.Combine adds a separator only when needed: "C:\in\" and "C:\in" both give
				// "C:\in\Zip".
				this.txtDS_ZIPFolder.Text = System.IO.Path.Combine(this.textBoxFileReceive.Text, "Zip");
				this.cmdDS_ZIPManageUnique.Checked = true;
			}
			
			DS = "U600";
			Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']/*[@datastream='" + DS + "']");
			if (Node != null)
			{
				this.txtDS_U600Metode.Text = this.ReadXmlAttribute(Node, "method"); 
				this.txtDS_U600Folder.Text = this.ReadXmlAttribute(Node, "folder"); 
				temp = this.ReadXmlAttribute(Node, "ManageUnique");
				if (temp.Length > 0 && temp.ToUpper() == "TRUE")
				{
					this.cmdDS_U600ManageUnique.Checked = true;
				}
				else
				{
					this.cmdDS_U600ManageUnique.Checked = false;
				}
				
			}
			else
			{
				this.txtDS_U600Metode.Text = "move";
				this.txtDS_U600Folder.Text = System.IO.Path.Combine(this.textBoxFileReceive.Text, "U600");
				this.cmdDS_U600ManageUnique.Checked = true;
			}
			
			DS = "UNKNOWN";
			Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']/*[@datastream='" + DS + "']");
			if (Node != null)
			{
				this.txtDS_UNKNOWNMetode.Text = this.ReadXmlAttribute(Node, "method"); 
				this.txtDS_UNKNOWNFolder.Text = this.ReadXmlAttribute(Node, "folder");
				temp = this.ReadXmlAttribute(Node, "ManageUnique");
				if (temp.Length > 0 && temp.ToUpper() == "TRUE")
				{
					this.cmdDS_UNKNOWNManageUnique.Checked = true;
				}
				else
				{
					this.cmdDS_UNKNOWNManageUnique.Checked = false;
				}
			}
			else
			{
				this.txtDS_UNKNOWNMetode.Text = "move";
				this.txtDS_UNKNOWNFolder.Text = System.IO.Path.Combine(this.textBoxFileReceive.Text, "UNKNOWN");
				this.cmdDS_UNKNOWNManageUnique.Checked = true;		
			}
		}		
		


		/// <summary>
		/// Writes method, folder and ManageUnique for the three data streams and creates a MAP
		/// element when a stream has none. A file without the XMLSchemaDataMapping element gets one
		/// at the end of the root element.
		/// </summary>
		private void writedatastreams()
		{
			string DS = "ZIP-FORMAT";
			if (this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']") == null)
			{
				this.objCurrentDocument.DocumentElement.AppendChild(this.objCurrentDocument.CreateElement("XMLSchemaDataMapping"));
			}
			
			XmlNode Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']/*[@datastream='" + DS + "']");
			if (Node == null)
			{
				Node = this.objCurrentDocument.CreateElement("MAP");
				this.WriteXmlAttribute(Node, "datastream", DS); 
				// For ZIP-FORMAT and UNKNOWN the evlalio value equals the datastream value; only
				// U600 maps to a different name.
				this.WriteXmlAttribute(Node, "evlalio", "ZIP-FORMAT");
				this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']").AppendChild(Node); 
				// The new element is selected again; this returns the MAP just appended.
				Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']/*[@datastream='" + DS + "']");
				
			}
			
			this.WriteXmlAttribute(Node, "method", this.txtDS_ZIPMetode.Text); 
			// With method "none", in any case, the folder is stored empty, matching the disabled
			// folder box on screen.
			if (this.txtDS_ZIPMetode.Text.ToLower() != "none")
			{
				this.WriteXmlAttribute(Node, "folder", this.txtDS_ZIPFolder.Text); 
			}
			else
			{
				this.WriteXmlAttribute(Node, "folder", ""); 
			}
			this.WriteXmlAttribute(Node, "ManageUnique", this.cmdDS_ZIPManageUnique.Checked ? "true" : "false" ); 
			
			DS = "U600";
			Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']/*[@datastream='" + DS + "']");
			if (Node == null)
			{
				Node = this.objCurrentDocument.CreateElement("MAP");
				this.WriteXmlAttribute(Node, "datastream", DS); 
				this.WriteXmlAttribute(Node, "evlalio", "SLSDATAU600");
				this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']").AppendChild(Node); 
				Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']/*[@datastream='" + DS + "']");
				
			}
			this.WriteXmlAttribute(Node, "method", this.txtDS_U600Metode.Text); 
			if (this.txtDS_U600Metode.Text.ToLower() != "none")
			{
				this.WriteXmlAttribute(Node, "folder", this.txtDS_U600Folder.Text); 
			}
			else
			{
				this.WriteXmlAttribute(Node, "folder", ""); 
			}
			this.WriteXmlAttribute(Node, "ManageUnique", this.cmdDS_U600ManageUnique.Checked ? "true" : "false" ); 
			
			DS = "UNKNOWN";
			Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']/*[@datastream='" + DS + "']");
			if (Node == null)
			{
				Node = this.objCurrentDocument.CreateElement("MAP");
				this.WriteXmlAttribute(Node, "datastream", DS); 
				this.WriteXmlAttribute(Node, "evlalio", "UNKNOWN");
				this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']").AppendChild(Node); 
				Node = this.objCurrentDocument.SelectSingleNode("/*/*[name()='XMLSchemaDataMapping']/*[@datastream='" + DS + "']");
				
			}
			this.WriteXmlAttribute(Node, "method", this.txtDS_UNKNOWNMetode.Text); 
			if (this.txtDS_UNKNOWNMetode.Text.ToLower() != "none")
			{
				this.WriteXmlAttribute(Node, "folder", this.txtDS_UNKNOWNFolder.Text); 
			}
			else
			{
				this.WriteXmlAttribute(Node, "folder", ""); 
			}
			this.WriteXmlAttribute(Node, "ManageUnique", this.cmdDS_UNKNOWNManageUnique.Checked ? "true" : "false" ); 

		}		
		
		/// <summary>
		/// A missing attribute makes the indexer return null, and reading Value on it throws; the
		/// catch turns that into an empty string.
		/// </summary>
		private string ReadXmlAttribute(XmlNode node, string name)
		{
			try
			{
				return node.Attributes[name].Value;
			}
			catch
			{
				return "";
			}
		}
		
		/// <summary>
		/// SetNamedItem replaces an attribute of the same name or adds a new one. Creating it
		/// through OwnerDocument lets this work on MAP elements made but not yet appended.
		/// </summary>
		private void WriteXmlAttribute(XmlNode node, string name, string value )
		{
			XmlAttribute attribute = node.OwnerDocument.CreateAttribute(name);
			attribute.Value = value;
			node.Attributes.SetNamedItem(attribute);
		}
		
		
		/// <summary>
		/// Finds the selected unit by ID text and copies its fields and wage groups to the screen,
		/// then puts the unit and file path in the window title. Without a selection only the file
		/// path is shown; an unknown ID shows an error and leaves the fields as they were.
		/// </summary>
		private void BfkToScreen()
		{
			if (this.currentBFK_ID != null && !this.currentBFK_ID.Equals(""))
			{
				
				XmlNodeList nl = this.objCurrentDocument.SelectNodes("/*/*[name()='BFK_ID']");
				int i = 0;
				bool bFound = false;
				while ( i < nl.Count && !bFound)
				{
					if (nl[i].SelectSingleNode("*[name()='ID']").InnerText == this.currentBFK_ID)
					{
						bFound = true;
					}
					i++;
				}
				
				if (!bFound)
				{
					MessageBox.Show("Bogføringskreds blev ikke fundet i konfigurations filen." , "Fejl");
				}
				else
				{
					// As in UpdateConfig, the loop has already stepped one past the match.
					XmlNode bfkNode = nl[i-1];
					this.TransferXMLValueToSingleScreenControl(bfkNode , "*[name()='ID']", "textBoxBFK_ID");
					this.TransferXMLValueToSingleScreenControl(bfkNode , "*[name()='SQLserver']","textBoxSQLServer");
					this.TransferXMLValueToSingleScreenControl(bfkNode , "*[name()='KoncernDBname']", "textBoxKoncernDb");
					this.TransferXMLValueToSingleScreenControl(bfkNode , "*[name()='SLSDBname']", "textBoxSLSDb");
					this.TransferXMLValueToSingleScreenControl(bfkNode , "*[name()='NavisionDb']", "textBoxNavisionDb");
					this.TransferXMLValueToSingleScreenControl(bfkNode , "*[name()='ProcedureDb']", "textBoxProcedureDb");
					// List entries are taken from InnerXml, so a value holding "&" appears escaped
					// as "&amp;".
					this.TransferXMLValueToListBoxScreenControl(bfkNode , "*[name()='LOENGRP_ID']" ,"listBoxLoenGrp");
					this.Text = "Ødup Ns 7.0 administrator tool - " + this.currentBFK_ID + " - File: " + this.CurrentFilePath;
				}
			}
			else
			{
				this.Text = "Ødup Ns 7.0 administrator tool - File: " + this.CurrentFilePath;
			}
			
		}
		
		/// <summary>
		/// Rebuilds the unit list from the BFK_ID elements in document order. The loop adds every ID
		/// and selects the entry equal to currentBFK_ID.
		/// </summary>
		private void LoadBfkListBox()
		{
			XmlNodeList nl = this.objCurrentDocument.SelectNodes("/*/*[name()='BFK_ID']");
			int i = 0;
			bool bFound = false;
			this.lstBfk.Items.Clear();
			while ( i < nl.Count)
			{
		    	int t = this.lstBfk.Items.Add(nl[i].SelectSingleNode("*[name()='ID']").InnerText);
				if (nl[i].SelectSingleNode("*[name()='ID']").InnerText == this.currentBFK_ID)
				{
					// Setting SelectedIndex raises SelectedIndexChanged, which runs the selection
					// handler and so BfkToScreen with its save prompt.
					this.lstBfk.SelectedIndex = t;
					bFound = true;
				}
				i++;
			}
			
			if (!bFound && this.currentBFK_ID != null && !this.currentBFK_ID.Equals(""))
			{
				MessageBox.Show("Bogføringskreds blev ikke fundet i konfigurations filen." , "Fejl");
			}
            else
            {
                // Only a null selection, as after loading a file or deleting a unit, selects the
                // first entry; an empty string selects nothing.
                if (this.currentBFK_ID == null && this.lstBfk.Items.Count > 0)
                {
                    this.lstBfk.SelectedIndex = 0;
                }
            }
		}
		
		
		/// <summary>
		/// Clears the list and adds the InnerXml of each node matched by the XPath; a name matching
		/// no control throws at the Items call.
		/// </summary>
		private void TransferXMLValueToListBoxScreenControl(XmlNode doc, string xpath, string TargetScreenObject)
		{
			XmlNodeList nl = doc.SelectNodes(xpath);
			ListBox target = (ListBox)FindControl(TargetScreenObject, this);
			target.Items.Clear();
			target.Text = "";
			foreach(XmlNode Node in nl)
			{
				target.Items.Add(Node.InnerXml);
			}
			
		}
		
		/// <summary>
		/// A missing or empty node clears the control, so values from the previously shown unit
		/// never stay on screen.
		/// </summary>
		private void TransferXMLValueToSingleScreenControl(XmlNode doc, string xpath, string TargetScreenObject)
		{
			XmlNode Node = doc.SelectSingleNode(xpath);
			
			Control target = FindControl(TargetScreenObject, this);
			if (target != null)
			{
				if (Node != null && !Node.InnerText.Equals(""))
				{
					target.Text = Node.InnerText;
				}
				else
				{
					target.Text = "";
				}
			}
		}
		
		/// <summary>
		/// Fills the control with the node text minus the length of staticValue taken from its
		/// start, so "abc123" with "abc" shows "123"; a missing node, empty text or text without
		/// staticValue clears the control.
		/// </summary>
		private void TransferXMLValueToSingleScreenControlWithoutStaticValue(XmlNode doc, string staticValue, string xpath, string TargetScreenObject)
		{
			XmlNode Node = doc.SelectSingleNode(xpath);
			
			Control target = FindControl(TargetScreenObject, this);
			if (target != null)
			{
				if (Node != null && !Node.InnerText.Equals("") && -1 != Node.InnerText.IndexOf(staticValue))
				{
					target.Text = Node.InnerText.Remove(0 , staticValue.Length);
				}
				else
				{
					target.Text = "";
				}
			}
		}
		
		/// <summary>
		/// Depth-first search from the given control for the first control whose Name equals the
		/// argument; returns null when none matches.
		/// </summary>
		private Control FindControl(string controlName, Control ctrl)
		{
			if (ctrl.Name.Equals(controlName)) 
			{
				return ctrl;
			}
			Control tmp = null;
			for(int i = 0; i < ctrl.Controls.Count; i++)
			{
				tmp = FindControl(controlName, ctrl.Controls[i]);
				if (tmp != null)
				{
					return tmp;
				}
			}
			return tmp;
		}
		
		/// <summary>
		/// Indlæser fileinfo.xml som er i datasettet objFileinfo
		/// </summary>
		private void FileInfoToScreen()
		{
			if (this.objFileinfo != null)
			{
				DataTable workTable = this.objFileinfo.Tables["FileInfoTabel"];
			}
		}
		
				
		/// <summary>
		/// Add
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			if (!this.textBoxAddLGrp.Text.Trim().Equals(""))
			{
				if (!this.listBoxLoenGrp.Items.Contains(this.textBoxAddLGrp.Text.Trim()))
				{
				    if (this.textBoxAddLGrp.Text.Length < 10)
				    {
				        // This local shadows the sTest field holding the group box caption.
				        string sTest = this.textBoxAddLGrp.Text;
				        
				        try
				        {
				            if (Convert.ToInt32(sTest) > 0)
				            {
				                this.listBoxLoenGrp.Items.Add(this.textBoxAddLGrp.Text.Trim());
				                this.currentBFK_Changed = true;
				            }
				        }
				        catch (Exception ) 
				        {
				            MessageBox.Show("En løngruppe skal være numerisk" ,"Validering");
				        }
				    }
				    else
				    {
				        MessageBox.Show("En løngruppe kan højst indeholde 9 cifre." ,"Validering");
				    }
				}
				else
				{
					MessageBox.Show("Løngruppen er defineret allerede." ,"Validering");
				}
			}
			// The box is emptied after every attempt, accepted or not.
			this.textBoxAddLGrp.Text = "";
		}
		
		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			// Nothing happens without a selected entry; a removal marks the unit as changed.
			if (this.listBoxLoenGrp.SelectedItem != null)
			{
				this.currentBFK_Changed = true;
				this.listBoxLoenGrp.Items.Remove(this.listBoxLoenGrp.SelectedItem);
			}
		}
		
		private void buttonFindFileReceive_Click(object sender, System.EventArgs e)
		{
			// Select Folder
			string SelectedPath =LoadFilePathFromDialog();
			// An empty result means the dialog was cancelled. The appended backslash gives the
			// folder form used in the configuration, so "C:\data" becomes "C:\data\".
			if (SelectedPath.Length > 0)
			{
				this.textBoxFileReceive.Text = SelectedPath + "\\";
			}
		}
		
		private void buttonFindFileSend_Click(object sender, System.EventArgs e)
		{
			string SelectedPath = this.LoadFilePathFromDialog();
			if (SelectedPath.Length > 0)
			{
				this.textBoxFileSend.Text = SelectedPath + "\\";
			}
		}
		
		private void buttonFindXMLCatalog_Click(object sender, System.EventArgs e)
		{
			string SelectedPath = this.LoadFilePathFromDialog();
			if (SelectedPath.Length > 0)
			{
				this.textBoxXmlCatalog.Text = SelectedPath + "\\";
			}
		}
		
		/// <summary>
		/// Returns the chosen folder, or an empty string when the dialog is not confirmed with OK.
		/// </summary>
		private string LoadFilePathFromDialog()
		{
			DialogResult result = this.folderBrowserDialog.ShowDialog(this);
			if (result ==DialogResult.OK)
			{
				return this.folderBrowserDialog.SelectedPath;
			}
			else
			{
				return "";
			}
		}
		
		/// <summary>
		/// Every child of both group boxes is cast to TestRunControl, so any other control added
		/// there would throw InvalidCastException.
		/// </summary>
		private void ResetTestField()
		{
			foreach (Control c in this.groupBoxTests.Controls)
			{
				((TestRunControl)c).Reset();
				// Set inside the loop, but the result equals setting it once.
				this.textBoxTestErrorMessages.Text = "None";
			}
			// Sti tests
			foreach (Control c in this.groupBoxPaths.Controls)
			{
				((TestRunControl)c).Reset();
				this.textBoxTestErrorMessages.Text = "None";
			}
		}
		
		private void buttonReset_Click(object sender, System.EventArgs e)
		{
			// Removes the unit suffix added by the last test run.
			this.groupBoxErrorMessages.Text = sTest;
			this.ResetTestField();
		}
		
		/// <summary>
		/// Like ResetTestField, this depends on both group boxes holding only TestRunControl
		/// children.
		/// </summary>
		private void ResetTest()
		{
			foreach (Control c in this.groupBoxTests.Controls)
			{
				((TestRunControl)c).ResetTest();
			}
			// Sti tests
			foreach (Control c in this.groupBoxPaths.Controls)
			{
				((TestRunControl)c).ResetTest();
			}
		}
		
		
		/// <summary>
		/// Runs each checked test in a fixed order on the UI thread against the values on screen,
		/// not the saved file. Each failing test appends its exception text to ErrorMessage through
		/// the ref parameter, and the collected text is shown at the end.
		/// </summary>
		private void buttonRunTest_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			string ErrorMessage = "";
			this.ResetTest();
			this.groupBoxErrorMessages.Text = sTest + " for bogføringskreds " + this.currentBFK_ID;
			
			if (this.testRunControlXmlSchemaPath.Checked)
			{
				this.testRunControlXmlSchemaPath.TestResult = FileExistsTest(this.textBoxXmlCatalog.Text ,  ref ErrorMessage);
			}
			
			if (this.testRunControlFileReceivePath.Checked)
			{
				this.testRunControlFileReceivePath.TestResult = FileExistsTest(this.textBoxFileReceive.Text , ref ErrorMessage);
			}
			
			if (this.testRunControlFileSend.Checked)
			{
				this.testRunControlFileSend.TestResult = FileExistsTest(this.textBoxFileSend.Text , ref ErrorMessage);
			}
			
			// An empty log folder skips this test, leaving its indicator as reset.
			if (this.testRunControlLogFilePath.Checked && this.textBoxLogFile.Text.Length > 0)
			{
                this.testRunControlLogFilePath.TestResult = FileExistsTest(this.textBoxLogFile.Text, ref ErrorMessage);
			}
			
			if (this.testRunControlEvlalioConnection.Checked)
			{
				this.testRunControlEvlalioConnection.TestResult = WebCallTest(this.textBoxEvlalioServer.Text , this.textBoxLogin.Text , this.textBoxPassword.Text ,ref ErrorMessage);
			}
			
			if (this.testRunControlSQLServerConnect.Checked)
			{
				// Uses the system database "msdb" so the server login can be tested without any of
				// the unit's own databases.
				this.testRunControlSQLServerConnect.TestResult =  SQLServerTest(	this.textBoxSQLServer.Text , 
					                                                                	                    "msdb" , 
					                                                                	                    this.textBoxTestLogin.Text , 
					                                                                	                    this.textBoxTestPassword.Text , 
					                                                                	                    ref ErrorMessage);
			}
			
			if (this.testRunControlDBKoncern.Checked)
			{
				this.testRunControlDBKoncern.TestResult = SQLServerTest(	this.textBoxSQLServer.Text , 
					                                                                	                    this.textBoxKoncernDb.Text , 
					                                                                	                    this.textBoxTestLogin.Text , 
					                                                                	                    this.textBoxTestPassword.Text , 
					                                                                	                    ref ErrorMessage);
			}
			if (this.testRunControlSLSDb.Checked)
			{
				this.testRunControlSLSDb.TestResult = SQLServerTest(	this.textBoxSQLServer.Text , 
					                                                                	                    this.textBoxSLSDb.Text , 
					                                                                	                    this.textBoxTestLogin.Text , 
					                                                                	                    this.textBoxTestPassword.Text , 
				                                                                	                        ref ErrorMessage);
			}
			
			if (this.testRunControlDbNavision.Checked)
			{
				this.testRunControlDbNavision.TestResult = SQLServerTest(	this.textBoxSQLServer.Text , 
					                                                                	                    this.textBoxNavisionDb.Text , 
					                                                                	                    this.textBoxTestLogin.Text , 
					                                                                	                    this.textBoxTestPassword.Text , 
					                                                                	                    ref ErrorMessage);
			}
			
			if (this.testRunControlDbProcedure.Checked)
			{
				this.testRunControlDbProcedure.TestResult = SQLServerTest(	this.textBoxSQLServer.Text , 
					                                                                	                    this.textBoxProcedureDb.Text , 
					                                                                	                    this.textBoxTestLogin.Text , 
					                                                                	                    this.textBoxTestPassword.Text , 
					                                                                	                    ref ErrorMessage);
			}
			
			// "None" marks a run where no test added a message.
			if (ErrorMessage.Length > 0)
			{
				this.textBoxTestErrorMessages.Text = ErrorMessage;
			}
			else
			{
				this.textBoxTestErrorMessages.Text = "None";
			}
			
			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Checks that the path exists as a directory. An empty or malformed path makes
		/// DirectoryInfo throw, and the exception text is appended.
		/// </summary>
		private bool FileExistsTest(string filepath , ref string errormessage)
		{
			try
			{
				DirectoryInfo DI = new DirectoryInfo(filepath);
				if (DI.Exists)
				{
					return true;
				}
				else
				{
					errormessage = errormessage + Environment.NewLine + filepath + ": does not exists.";
					return false;
				}
			}
			catch (Exception ex)
			{
				errormessage = errormessage + Environment.NewLine + ex.ToString();
				return false;
			}
		}
		
		/// <summary>
		/// First sends a GET with a Basic authorization header; an HTTP error status makes
		/// GetResponse throw and is reported. After an OK response it builds a service client from
		/// the screen values and calls ListAlias, so the test passes only if that call also throws
		/// nothing.
		/// </summary>
		private bool WebCallTest(string url , string login , string password , ref string errormessage)
		{
			System.Net.HttpWebResponse response =null;
			
			try
			{
				System.Net.NetworkCredential nc = new NetworkCredential(login,password,"");
				System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.CreateDefault(new Uri(url));
				request.AllowAutoRedirect=true;
				// Encoding.ASCII turns each non-ASCII character into "?", so a password with "æ"
				// is sent changed.
				request.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes( login + ":" + password)));
				response = (HttpWebResponse)request.GetResponse();
				if (Convert.ToString(response.StatusCode).Equals("OK"))
				{
					XmlDocument doc = new XmlDocument();
					// The screen values go into a copy of the working tree, leaving
					// objCurrentDocument unchanged by the test.
					doc.InnerXml = this.objCurrentDocument.OuterXml;
					this.UpdateOrdinaryElement(doc , "/*/*[name()='Login']", "textBoxLogin");
					this.UpdateOrdinaryElement(doc , "/*/*[name()='Partneraftale']", "textBoxPartneraftale");
					this.UpdateOrdinaryElement(doc , "/*/*[name()='EVLALIOServerUrl']", "textBoxEvlalioServer");
					this.UpdateOrdinaryElement(doc , "/*/*[name()='Password']", "textBoxPassword");
					string partneraftale =  XmlHelper.GetFirstElementByName("Partneraftale", doc);
					// The placeholder constants double as the element names "Login" and
					// "Password".
					string serviceLogin =  XmlHelper.GetFirstElementByName(cTextBoxLoginTest, doc);
					string servicePassword =  XmlHelper.GetFirstElementByName(cTextBoxPasswordTest, doc);
					string serviceurl =  XmlHelper.GetFirstElementByName("EVLALIOServerUrl", doc);
					
					OdupService odupService = new BasicEvlalioService(partneraftale, serviceLogin, servicePassword, serviceurl);
					// The returned list is ignored; only whether the call throws matters.
					odupService.ListAlias(this.textBoxPartneraftale.Text ,  null);
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				errormessage = errormessage + Environment.NewLine + ex.ToString();
				return false;
			}
			finally
			{
				// Closing the response frees its connection whether the test passed or failed.
				if (response != null) 
				{
					response.Close();
				}
			}
		}
		
		
		
		/// <summary>
		/// Opens a connection with SQL login credentials and returns true if Open succeeds; no
		/// query is run. An empty server box or database name returns false without adding a
		/// message, so the indicator shows failure with no text.
		/// </summary>
		private bool SQLServerTest(string url, string database , string username , string password , ref string errormessage)
		{
			System.Data.SqlClient.SqlConnection sqlConnection = null;
			string testsqldb;
			testsqldb = this.textBoxSQLServer.Text;
			if (testsqldb == null || testsqldb.Length == 0)
			{
				return false;
			}
			
			if (database == null || database.Length == 0    )
			{
				return false;
			}
			try
			{
				// connect til server
				SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder();
				// The builder escapes each value into valid connection string syntax.
				connectionBuilder.DataSource = url;
				connectionBuilder.InitialCatalog = database;
				connectionBuilder.UserID = username;
				connectionBuilder.Password = password;
				// With this false, the password is not returned by the connection's
				// ConnectionString once it is open.
				connectionBuilder.PersistSecurityInfo = false;
				// Each failing database can block the form for about 20 seconds, and a run tests
				// up to five databases.
				connectionBuilder.ConnectTimeout = 20;
				sqlConnection  = new SqlConnection(connectionBuilder.ConnectionString);
				sqlConnection.Open();
				return true;
			}
			catch (Exception exception)
			{
				errormessage = errormessage + Environment.NewLine + exception.ToString();
				return false;
			}
			finally
			{
				if (sqlConnection != null)
				{
					sqlConnection.Close();
				}
			}
		}
		
		/// <summary>
		/// Clears the placeholder only; text the user typed stays when the box is entered again.
		/// </summary>
		private void textBoxAddLGrp_Enter(object sender, System.EventArgs e)
		{
			try
			{
				if (this.textBoxAddLGrp.Text == MainForm.cTextBoxAddLGrp)
				{
					this.textBoxAddLGrp.Text = "";
				}
			}
			catch
			{}
		}
		
		private void textBoxTestLogin_Enter(object sender, System.EventArgs e)
		{
			try
			{
				if (this.textBoxTestLogin.Text == MainForm.cTextBoxLoginTest)
				{
					this.textBoxTestLogin.Text = "";
				}
			}
			catch
			{}
		}
		
		private void textBoxTestPassword_Enter(object sender, System.EventArgs e)
		{
			try
			{
				if (this.textBoxTestPassword.Text == MainForm.cTextBoxPasswordTest)
				{
					this.textBoxTestPassword.Text = "";
				}
			}
			catch
			{}
		}
		
		/// <summary>
		/// Offers to save before switching. The save runs while currentBFK_ID still names the
		/// previous unit, so that unit's screen values go to the right node before the new unit is
		/// shown.
		/// </summary>
		private void lstBfk_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the list for a redraw raises this with no item selected.
			if (this.lstBfk.SelectedItem == null)
				return;
			if (this.currentBFK_Changed)
			{
				switch (MessageBox.Show("Gem ændringerne?" , "Gem", MessageBoxButtons.YesNo , MessageBoxIcon.Question , MessageBoxDefaultButton.Button3))
				{
					case DialogResult.Yes  : 
						this.SaveConfig();
						break;
					case DialogResult.No :
						break;
				}
			}
			// The new unit's ID drives BfkToScreen.
			this.currentBFK_ID = this.lstBfk.SelectedItem.ToString();
			this.BfkToScreen();
			// Cleared after BfkToScreen, whose Text assignments set the flag through the change
			// handlers.
			this.currentBFK_Changed = false;
		}
		
		/// <summary>
		/// Adds a BFK_ID element with the entered ID and empty server and database children. An ID
		/// that already exists is ignored without a message. The new unit is selected, drawn and
		/// saved at once, which also writes Config.bak.
		/// </summary>
		private void buttonNewBFK_Click(object sender, System.EventArgs e)
		{
			
			string nyXml =	@"<ID>###BFK_ID###</ID>
			<SQLserver></SQLserver>
			<KoncernDBname></KoncernDBname>
			<SLSDBname></SLSDBname>
			<NavisionDb></NavisionDb>
			<ProcedureDb></ProcedureDb>
  ";
			
			frmAddNewBfk F = new frmAddNewBfk();
			DialogResult dr = F.ShowDialog();
			if (dr == DialogResult.OK && (!this.CheckIfBfk(F.textNewBfkID.Text))  )
			{
				XmlNode newBfkNode = this.objCurrentDocument.CreateElement("BFK_ID","");
				// The ID is placed into the XML text unescaped, so an ID holding "<" or "&" makes
				// this assignment throw XmlException.
				newBfkNode.InnerXml = nyXml.Replace("###BFK_ID###", F.textNewBfkID.Text );
				XmlNodeList nl = objCurrentDocument.SelectNodes("/*/*[name()='BFK_ID']");
				// Inserting after the last existing unit keeps all BFK_ID elements together; with
				// none, the element is appended to a root named Config.
				if (nl.Count > 0)
				{
					nl[nl.Count-1].ParentNode.InsertAfter(newBfkNode,nl[nl.Count-1] );
				}
				else
				{
					this.objCurrentDocument.SelectSingleNode("*[name()='Config']").AppendChild(newBfkNode);
				}
				// The redraw reselects the shown unit, so a pending edit is offered for that unit;
				// selecting the new unit afterwards makes it the current one.
				this.ConfigToScreen();
				this.lstBfk.SelectedItem = F.textNewBfkID.Text;
				this.SaveConfig();
                this.bNewBfk = false;
				this.currentBFK_Changed = false;
			}
		}
		
		/// <summary>
		/// Removes the selected unit after a Yes, redraws with no selection so the first remaining
		/// unit is chosen, and saves at once. When the unit is not found, the method returns before
		/// the bNewBfk step.
		/// </summary>
		private void buttonDeleteBFK_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Er du sikker på du vil slette bogføringskreds: " + this.currentBFK_ID ,"Slet", MessageBoxButtons.YesNoCancel , MessageBoxIcon.Question , MessageBoxDefaultButton.Button3) == DialogResult.Yes)
			{
				XmlNodeList nl = this.objCurrentDocument.SelectNodes("/*/*[name()='BFK_ID']");
				int i = 0;
				bool bFound = false;
				while ( i < nl.Count && !bFound)
				{
					if (nl[i].SelectSingleNode("*[name()='ID']").InnerText == this.currentBFK_ID)
					{
						bFound = true;
					}
					i++;
				}
				
				if (!bFound)
				{
					MessageBox.Show("Bogføringskreds blev ikke fundet i konfigurations filen." , "Fejl");
					return;
				}
				else
				{
					XmlNode bfkNode = nl[i-1];
					XmlNode parent = bfkNode.ParentNode;
					parent.RemoveChild(bfkNode);
					this.currentBFK_ID = null;
					this.ConfigToScreen();
					this.SaveConfig();
					this.currentBFK_Changed = false;
				}
			}
			// This runs whatever the answer to the confirmation was.
			if (this.bNewBfk)
			{
                this.SletNyBfK();
    			this.bNewBfk = false;
			}
			
		}
		
		/// <summary>
		/// Shared by most inputs, so the flag means unsaved edits anywhere, not only in the
		/// selected unit.
		/// </summary>
		private void BFK_TextChanged(object sender, System.EventArgs e)
		{
			this.currentBFK_Changed = true;
		}
		
		/// <summary>
		/// Prompts only when a unit is selected and something changed; Cancel sets e.Cancel and
		/// keeps the form open. The fileinfo prompt follows as a separate question.
		/// </summary>
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.currentBFK_ID != null && this.currentBFK_Changed)
			{
				switch (MessageBox.Show("Gem ændringerne?" , "Gem", MessageBoxButtons.YesNoCancel , MessageBoxIcon.Question , MessageBoxDefaultButton.Button3))
				{
					case DialogResult.No : 
						break;	
					case DialogResult.Yes : 
						SaveConfig();
						break;
					case DialogResult.Cancel :
						e.Cancel = true;
						return;	
				}
			}
			if (this.bFileInfoChanged)
			{
				if (MessageBox.Show("Gem ændringerne i FileInfo" , "Gem", MessageBoxButtons.YesNo , MessageBoxIcon.Question ) == DialogResult.Yes)
				{
					this.UpdateFileInfo();
				}
		
				
			}
			
		}

        /// <summary>
        /// Removes the unit named by currentBFK_ID without asking or saving, then redraws and marks
        /// the configuration changed so closing offers to save.
        /// </summary>
        private void SletNyBfK()
        {
            XmlNodeList nl = this.objCurrentDocument.SelectNodes("/*/*[name()='BFK_ID']");
			int i = 0;
			bool bFound = false;
			while ( i < nl.Count && !bFound)
			{
				if (nl[i].SelectSingleNode("*[name()='ID']").InnerText == this.currentBFK_ID)
				{
					bFound = true;
				}
				i++;
			}
			
			if (!bFound)
			{
				MessageBox.Show("Bogføringskreds blev ikke fundet i konfigurations filen." , "Fejl");
			}
			else
			{
				XmlNode bfkNode = nl[i-1];
				XmlNode parent = bfkNode.ParentNode;
				parent.RemoveChild(bfkNode);
				this.currentBFK_ID = null;
				this.ConfigToScreen();
				this.currentBFK_Changed = true;
			}
        
        }
		
		/// <summary>
		/// Returns true when an ID equals the argument exactly, with case and spaces counted.
		/// </summary>
		private bool CheckIfBfk(string d)
		{
			XmlNodeList nl = this.objCurrentDocument.SelectNodes("/*/*[name()='BFK_ID']");
			int i = 0;
			bool bFound = false;
			while ( i < nl.Count && !bFound)
			{
				if (nl[i].SelectSingleNode("*[name()='ID']").InnerText == d)
				{
					bFound = true;
				}
				i++;
			}
			
			return bFound;
		}
		
		private void dataGridFileInfo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.objFileinfo.HasChanges())
			{
				this.bFileInfoChanged = true;
			}
		}
		
		/// <summary>
		/// After the fileinfo dialog closes, changed rows are accepted and written back to
		/// FilesReceived\fileinfo.xml.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			frmFileInfo f = new frmFileInfo();
			f.objFileinfo = this.objFileinfo;
			f.ShowDialog();
			if (this.objFileinfo.HasChanges())
			{
				this.objFileinfo.AcceptChanges();
				this.UpdateFileInfo();
			}
			this.bFileInfoChanged = false;
			
		}
		
		
		/// <summary>
		/// Rereads fileinfo.xml from disk, shows it for editing, and writes it back when the
		/// DataSet reports changes.
		/// </summary>
		private void menuItemFileInfoOpen_Click(object sender, System.EventArgs e)
		{
			if (this.menuItemFileInfoOpen.Enabled)
			{
				this.LoadFileInfoXml();
				frmFileInfo f = new frmFileInfo();
				f.objFileinfo = this.objFileinfo;
				f.ShowDialog();
				if (this.objFileinfo.HasChanges())
				{
					this.objFileinfo.AcceptChanges();
					this.UpdateFileInfo();
				}
				this.bFileInfoChanged = false;
			}
		}
		
		/// <summary>
		/// Detects edits by comparing the whole document's XML text before and after the dialog,
		/// and marks the configuration changed when they differ.
		/// </summary>
		private void OpenMaps_Click(object sender, System.EventArgs e)
		{
			EditMap f = new EditMap();
			string orgmap = this.objCurrentDocument.OuterXml;
			f.objCurrentDocument = this.objCurrentDocument;
			f.ShowDialog();
			if (orgmap != this.objCurrentDocument.OuterXml)
			{
				this.currentBFK_Changed = true;
			}
		}
		
		private void tabPageMaps_Click(object sender, System.EventArgs e)
		{
		}
		
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Same folder selection and trailing backslash as the other browse buttons.
		/// </summary>
		private void btnDS_ZIP_Browse_Click(object sender, System.EventArgs e)
		{
			// Select Folder
			string SelectedPath =LoadFilePathFromDialog();
			if (SelectedPath.Length > 0)
			{
				this.txtDS_ZIPFolder.Text = SelectedPath + "\\";
			}
		}
		
		/// <summary>
		/// Method "none" disables the folder box, browse button and ManageUnique box, matching
		/// writedatastreams, which stores an empty folder for that method.
		/// </summary>
		private void txtDS_ZIPMetode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.currentBFK_Changed = true;
			if (this.txtDS_ZIPMetode.Text.ToLower() =="none")
			{
				this.txtDS_ZIPFolder.Enabled = false;
				this.btnDS_ZIP_Browse.Enabled = false;
				this.cmdDS_ZIPManageUnique.Enabled = false;
			}
			else
			{
				this.txtDS_ZIPFolder.Enabled = true;
				this.btnDS_ZIP_Browse.Enabled = true;
				this.cmdDS_ZIPManageUnique.Enabled = true;
			}
		}
		
		private void txtDS_U600Metode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.currentBFK_Changed = true;
			if (this.txtDS_U600Metode.Text.ToLower() =="none")
			{
				this.txtDS_U600Folder.Enabled = false;
				this.btnDS_U600_browse.Enabled = false;
				this.cmdDS_U600ManageUnique.Enabled = false;
			}
			else
			{
				this.txtDS_U600Folder.Enabled = true;
				this.btnDS_U600_browse.Enabled = true;
				this.cmdDS_U600ManageUnique.Enabled = true;
			}
		}
		
		private void btnDS_U600_browse_Click(object sender, System.EventArgs e)
		{
			// Select Folder
			string SelectedPath =LoadFilePathFromDialog();
			if (SelectedPath.Length > 0)
			{
				this.txtDS_U600Folder.Text = SelectedPath + "\\";
			}
		}
		
		private void btnDS_UNKNOWN_Browse_Click(object sender, System.EventArgs e)
		{
			// Select Folder
			string SelectedPath =LoadFilePathFromDialog();
			if (SelectedPath.Length > 0)
			{
				this.txtDS_UNKNOWNFolder.Text = SelectedPath + "\\";
			}
		}
		
		private void txtDS_UNKNOWNMetode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.currentBFK_Changed = true;
			if (this.txtDS_UNKNOWNMetode.Text.ToLower() =="none")
			{
				this.txtDS_UNKNOWNFolder.Enabled = false;
				this.btnDS_UNKNOWN_Browse.Enabled = false;
				this.cmdDS_UNKNOWNManageUnique.Enabled = false;
			}
			else
			{
				this.txtDS_UNKNOWNFolder.Enabled = true;
				this.btnDS_UNKNOWN_Browse.Enabled = true;
				this.cmdDS_UNKNOWNManageUnique.Enabled = true;
			}
		}
		
		/// <summary>
		/// These handlers also fire while readdatastreams fills the screen, which is why
		/// ConfigToScreen clears the flag at its end.
		/// </summary>
		private void txtDS_ZIPFolder_TextChanged(object sender, System.EventArgs e)
		{
			this.currentBFK_Changed = true;
		}
		
		private void cmdDS_ZIPManageUnique_CheckedChanged(object sender, System.EventArgs e)
		{
			this.currentBFK_Changed = true;
		}
		
		private void txtDS_U600Folder_TextChanged(object sender, System.EventArgs e)
		{
			this.currentBFK_Changed = true;
		}
		
		private void cmdDS_U600ManageUnique_CheckedChanged(object sender, System.EventArgs e)
		{
			this.currentBFK_Changed = true;
		}
		
		private void txtDS_UNKNOWNFolder_TextChanged(object sender, System.EventArgs e)
		{
			this.currentBFK_Changed = true;
		}
		
		private void cmdDS_UNKNOWNManageUnique_CheckedChanged(object sender, System.EventArgs e)
		{
			this.currentBFK_Changed = true;
}
		
		/// <summary>
		/// Sets the log folder with a trailing backslash; the file name is kept in its own box.
		/// </summary>
		private void buttonFindLogFile_Click(object sender, System.EventArgs e)
		{
			// Select Folder
			string SelectedPath =LoadFilePathFromDialog();
			if (SelectedPath.Length > 0)
			{
                this.textBoxLogFile.Text = SelectedPath + "\\";
			}
		}
		
		/// <summary>
		/// Rechecks the fileinfo file each time the File menu is selected, so the item reflects the
		/// disk at that moment.
		/// </summary>
		private void menuItemFile_Select(object sender, System.EventArgs e)
		{
			this.SetFileInfoXmlMenu();
		}
		
		

		
	}
	
	
}
