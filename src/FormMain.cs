/*
 * Runs the main window where the user enters the source schema, password, server, identity column
 * list, number option and output file. The constructor restores the last run's values from the
 * registry. The start handler checks them, saves all but the password back, copies them into
 * Global's static properties, and then has a DbSchema read the definition and generate SQL. Errors
 * from the run, the file picker and the about box all go through Global.ShowError.
 */
namespace obtelin.TranslateSQL
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data.Common;
	using System.Data.SqlClient;
	using System.Data.OleDb;
	using Microsoft.Win32;
	
	public class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set at the end of each constructor, so it is null until the first FormMain is built and
		/// then refers to the latest one.
		/// </summary>
		private static FormMain _Instance;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.GroupBox boxRead;
		private System.Windows.Forms.Label lblReadNet8;
		private System.Windows.Forms.Label lblReadPwd;
		private System.Windows.Forms.Label lblReadSchema;
		private System.Windows.Forms.TextBox txtNet8;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.TextBox txtSchema;
		private System.Windows.Forms.Button btnOutputFile;
		private System.Windows.Forms.TextBox txtOutputFile;
		private System.Windows.Forms.Label lblOutputFile;
		private System.Windows.Forms.TextBox txtIdentity;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label lblAbout;
		private System.Windows.Forms.CheckBox chkConvertNumbers;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
        #region Methods

		public FormMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// A failure while reading keeps the fields already filled and leaves the rest at their
			// designer values, so the form still opens.
			try
			{
				// A stored value replaces the designer default, and with nothing stored the
				// empty-string default clears it, so a first run shows an empty Server box rather
				// than the designer's text.
				txtNet8.Text = Global.GetSetting("LastRun", "Net8", "");
				txtSchema.Text = Global.GetSetting("LastRun", "Schema", "");
				txtOutputFile.Text = Global.GetSetting("LastRun", "OutputFile", "");
				txtIdentity.Text = Global.GetSetting("LastRun", "IdentityColumns", "");
				// SaveSetting stores the bool as the text True or False, which Convert.ToBoolean
				// reads back; unparsable text throws into the catch and leaves the box unchecked.
				chkConvertNumbers.Checked = Convert.ToBoolean(Global.GetSetting("LastRun", "ConvertNumbers", "False"));
			}
			catch
			{}
			
			FormMain._Instance = this;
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
			this.btnStart = new System.Windows.Forms.Button();
			this.boxRead = new System.Windows.Forms.GroupBox();
			this.txtNet8 = new System.Windows.Forms.TextBox();
			this.lblReadNet8 = new System.Windows.Forms.Label();
			this.txtPwd = new System.Windows.Forms.TextBox();
			this.lblReadPwd = new System.Windows.Forms.Label();
			this.txtSchema = new System.Windows.Forms.TextBox();
			this.lblReadSchema = new System.Windows.Forms.Label();
			this.btnOutputFile = new System.Windows.Forms.Button();
			this.txtOutputFile = new System.Windows.Forms.TextBox();
			this.lblOutputFile = new System.Windows.Forms.Label();
			this.chkConvertNumbers = new System.Windows.Forms.CheckBox();
			this.txtIdentity = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.lblAbout = new System.Windows.Forms.Label();
			this.boxRead.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(256, 56);
			this.btnStart.Name = "btnStart";
			this.btnStart.TabIndex = 8;
			this.btnStart.Text = "&Start";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// boxRead
			// 
			this.boxRead.Controls.Add(this.txtNet8);
			this.boxRead.Controls.Add(this.lblReadNet8);
			this.boxRead.Controls.Add(this.txtPwd);
			this.boxRead.Controls.Add(this.lblReadPwd);
			this.boxRead.Controls.Add(this.txtSchema);
			this.boxRead.Controls.Add(this.lblReadSchema);
			this.boxRead.Location = new System.Drawing.Point(24, 16);
			this.boxRead.Name = "boxRead";
			this.boxRead.Size = new System.Drawing.Size(200, 112);
			this.boxRead.TabIndex = 0;
			this.boxRead.TabStop = false;
			this.boxRead.Text = "Source Data";
			// 
			// txtNet8
			// 
			this.txtNet8.Location = new System.Drawing.Point(72, 72);
			this.txtNet8.Name = "txtNet8";
			this.txtNet8.Size = new System.Drawing.Size(120, 20);
			this.txtNet8.TabIndex = 8;
			this.txtNet8.Text = "oraserver.example";
			// 
			// lblReadNet8
			// 
			this.lblReadNet8.Location = new System.Drawing.Point(8, 72);
			this.lblReadNet8.Name = "lblReadNet8";
			this.lblReadNet8.Size = new System.Drawing.Size(64, 16);
			this.lblReadNet8.TabIndex = 7;
			this.lblReadNet8.Text = "Server";
			// 
			// txtPwd
			// 
			this.txtPwd.Location = new System.Drawing.Point(72, 48);
			this.txtPwd.Name = "txtPwd";
			this.txtPwd.PasswordChar = '*';
			this.txtPwd.Size = new System.Drawing.Size(120, 20);
			this.txtPwd.TabIndex = 6;
			this.txtPwd.Text = "";
			// 
			// lblReadPwd
			// 
			this.lblReadPwd.Location = new System.Drawing.Point(8, 48);
			this.lblReadPwd.Name = "lblReadPwd";
			this.lblReadPwd.Size = new System.Drawing.Size(64, 16);
			this.lblReadPwd.TabIndex = 5;
			this.lblReadPwd.Text = "Password";
			// 
			// txtSchema
			// 
			this.txtSchema.Location = new System.Drawing.Point(72, 24);
			this.txtSchema.Name = "txtSchema";
			this.txtSchema.Size = new System.Drawing.Size(120, 20);
			this.txtSchema.TabIndex = 4;
			this.txtSchema.Text = "test1";
			// 
			// lblReadSchema
			// 
			this.lblReadSchema.Location = new System.Drawing.Point(8, 24);
			this.lblReadSchema.Name = "lblReadSchema";
			this.lblReadSchema.Size = new System.Drawing.Size(64, 16);
			this.lblReadSchema.TabIndex = 3;
			this.lblReadSchema.Text = "Schema";
			// 
			// btnOutputFile
			// 
			this.btnOutputFile.Location = new System.Drawing.Point(320, 336);
			this.btnOutputFile.Name = "btnOutputFile";
			this.btnOutputFile.Size = new System.Drawing.Size(24, 23);
			this.btnOutputFile.TabIndex = 6;
			this.btnOutputFile.Text = "&...";
			this.btnOutputFile.Click += new System.EventHandler(this.btnOutputFile_Click);
			// 
			// txtOutputFile
			// 
			this.txtOutputFile.Location = new System.Drawing.Point(96, 336);
			this.txtOutputFile.Name = "txtOutputFile";
			this.txtOutputFile.Size = new System.Drawing.Size(208, 20);
			this.txtOutputFile.TabIndex = 5;
			this.txtOutputFile.Text = "";
			// 
			// lblOutputFile
			// 
			this.lblOutputFile.Location = new System.Drawing.Point(24, 336);
			this.lblOutputFile.Name = "lblOutputFile";
			this.lblOutputFile.Size = new System.Drawing.Size(64, 23);
			this.lblOutputFile.TabIndex = 4;
			this.lblOutputFile.Text = "Output File";
			// 
			// chkConvertNumbers
			// 
			this.chkConvertNumbers.Location = new System.Drawing.Point(24, 144);
			this.chkConvertNumbers.Name = "chkConvertNumbers";
			this.chkConvertNumbers.Size = new System.Drawing.Size(224, 24);
			this.chkConvertNumbers.TabIndex = 1;
			this.chkConvertNumbers.Text = "&Convert NUMBERs to ints and floats";
			// 
			// txtIdentity
			// 
			this.txtIdentity.Location = new System.Drawing.Point(24, 208);
			this.txtIdentity.Multiline = true;
			this.txtIdentity.Name = "txtIdentity";
			this.txtIdentity.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtIdentity.Size = new System.Drawing.Size(296, 104);
			this.txtIdentity.TabIndex = 3;
			this.txtIdentity.Text = "";
			this.toolTip.SetToolTip(this.txtIdentity, "List of tables.columns that should have identity generators\nex.:\nuser.user_id\ncom" +
				"pany.company_id");
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 184);
			this.label1.Name = "label1";
			this.label1.TabIndex = 2;
			this.label1.Text = "Identity Columns";
			this.toolTip.SetToolTip(this.label1, "List of tables.columns that should have identity generators\nex.:\nuser.user_id\ncom" +
				"pany.company_id");
			// 
			// lblAbout
			// 
			this.lblAbout.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblAbout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAbout.ForeColor = System.Drawing.Color.Blue;
			this.lblAbout.Location = new System.Drawing.Point(0, 359);
			this.lblAbout.Name = "lblAbout";
			this.lblAbout.Size = new System.Drawing.Size(360, 23);
			this.lblAbout.TabIndex = 7;
			this.lblAbout.Text = "about";
			this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblAbout.Click += new System.EventHandler(this.lblAbout_Click);
			// 
			// FormMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 382);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtIdentity);
			this.Controls.Add(this.txtOutputFile);
			this.Controls.Add(this.chkConvertNumbers);
			this.Controls.Add(this.lblOutputFile);
			this.Controls.Add(this.btnOutputFile);
			this.Controls.Add(this.boxRead);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.lblAbout);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormMain";
			this.Text = "Translate Oracle Schema into SQL-Server";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.boxRead.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
		
		/// <summary>
		/// Windows Forms needs a single-threaded apartment for common dialogs such as
		/// SaveFileDialog.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new FormMain());
		}
		
		public static FormMain Instance
		{
			get{return _Instance;}
		}
		
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			
		}
		
		private void btnStart_Click(object sender, System.EventArgs e)
		{
			if(txtOutputFile.Text == "")
			{
				MessageBox.Show(this, "You must set the output file");
				return;
			}

			if(txtNet8.Text == "" || txtSchema.Text == "")
			{
				MessageBox.Show(this, "You must set the connection parameters");
				return;
			}
		
			// DoEvents lets the disabled button and the wait cursor appear before the long run
			// blocks the UI thread.
			Cursor.Current = Cursors.WaitCursor;
			btnStart.Enabled = false;
			Application.DoEvents();
		
			try
			{

				Global.SaveSetting("LastRun", "Net8", txtNet8.Text);
				Global.SaveSetting("LastRun", "Schema", txtSchema.Text);
				Global.SaveSetting("LastRun", "OutputFile",txtOutputFile.Text);
				Global.SaveSetting("LastRun", "IdentityColumns", txtIdentity.Text);
				// The password is neither saved nor restored; only the connection fields, output
				// path and options persist.
				Global.SaveSetting("LastRun", "ConvertNumbers", chkConvertNumbers.Checked);
			
				Global.UserName = txtSchema.Text;
				Global.UserPassword = txtPwd.Text;
				Global.ServerName = txtNet8.Text;
				Global.OutputFile = txtOutputFile.Text;
				Global.IdentityColumns = txtIdentity.Text;
				Global.ConvertNumbers = chkConvertNumbers.Checked;
			
				obtelin.TranslateSQL.DbSchema schema = new obtelin.TranslateSQL.DbSchema();
				schema.GetDefinition();
				schema.GenerateSQL();
			
				MessageBox.Show("done");
			}
			catch(Exception ex)
			{
				Global.ShowError(this, ex);
			}
			finally
			{
				// The finally block runs on success and on failure, so the button comes back after
				// every run that got past the checks.
				Cursor.Current = Cursors.Default;
				btnStart.Enabled = true;
			}
		}
		
		private void btnOutputFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				using(SaveFileDialog dlg = new SaveFileDialog())
				{
					dlg.Filter = "*.sql|*.sql";
					dlg.RestoreDirectory = true;
					// Only an OK result changes the path, so cancelling keeps the previous text;
					// RestoreDirectory puts back the process's current directory afterwards.
					if(dlg.ShowDialog() == DialogResult.OK)
						txtOutputFile.Text = dlg.FileName;
				}
			}
			catch(Exception ex)
			{
				Global.ShowError(this, ex);
			}
		}

		private void lblAbout_Click(object sender, System.EventArgs e)
		{
			try
			{
				using(FormAbout dlg = new FormAbout())
					dlg.ShowDialog(this);
			}
			catch(Exception ex)
			{
				Global.ShowError(this, ex);
			}
		}
	}
}
