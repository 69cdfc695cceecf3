/*
 * Runs one SQL statement at a time against an Access file through OleDb and shows the outcome.
 * Execute, from the button or the F5 menu item, opens a fresh connection from the file name and
 * password and runs the text. It then either loads the returned rows into the grid or reports the
 * affected count, and closes the connection in every case.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace DataQuicker.Tool
{
	/// <summary>
	/// Jet Analyzer: runs SQL against an Access database through OleDb and shows the result. Its own menu
	/// merges into the MDI parent's, whose menus the parent hides before opening it and this window shows
	/// again when it closes.
	/// </summary>
	public class FrmJetSql : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenuJetSql;
		private System.Windows.Forms.MenuItem menuItemJetSql;
		private System.Windows.Forms.MenuItem menuItemExecute;
		private System.Windows.Forms.MenuItem menuItemClose;
		private System.Windows.Forms.Label labelFileName;
		private System.Windows.Forms.TextBox textBoxFileName;
		private System.Windows.Forms.Button buttonOpen;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.TextBox textBoxSql;
		private System.Windows.Forms.Button buttonExecute;
		private System.Windows.Forms.DataGrid dataGridResult;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmJetSql()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Generated Code

		/// <summary>
		/// The Execute menu item is wired to buttonExecute_Click, so F5 and the button take the
		/// same path.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenuJetSql = new System.Windows.Forms.MainMenu();
			this.menuItemJetSql = new System.Windows.Forms.MenuItem();
			this.menuItemExecute = new System.Windows.Forms.MenuItem();
			this.menuItemClose = new System.Windows.Forms.MenuItem();
			this.labelFileName = new System.Windows.Forms.Label();
			this.textBoxFileName = new System.Windows.Forms.TextBox();
			this.buttonOpen = new System.Windows.Forms.Button();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.textBoxSql = new System.Windows.Forms.TextBox();
			this.buttonExecute = new System.Windows.Forms.Button();
			this.dataGridResult = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.dataGridResult)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenuJetSql
			// 
			this.mainMenuJetSql.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItemJetSql});
			this.menuItemJetSql.Index = 0;
			this.menuItemJetSql.Text = "Jet Analyzer";
			this.menuItemJetSql.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItemExecute, this.menuItemClose});
			this.menuItemExecute.Index = 0;
			this.menuItemExecute.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.menuItemExecute.Text = "E&xecute";
			this.menuItemExecute.Click += new System.EventHandler(this.buttonExecute_Click);
			this.menuItemClose.Index = 1;
			this.menuItemClose.Text = "&Close";
			this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
			// 
			// labelFileName
			// 
			this.labelFileName.Location = new System.Drawing.Point(8, 12);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(96, 23);
			this.labelFileName.TabIndex = 0;
			this.labelFileName.Text = "Access File:";
			// 
			// textBoxFileName
			// 
			this.textBoxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxFileName.Location = new System.Drawing.Point(104, 8);
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.Size = new System.Drawing.Size(496, 24);
			this.textBoxFileName.TabIndex = 1;
			this.textBoxFileName.Text = "";
			// 
			// buttonOpen
			// 
			this.buttonOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOpen.Location = new System.Drawing.Point(608, 8);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.TabIndex = 2;
			this.buttonOpen.Text = "Open";
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(8, 44);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(96, 23);
			this.labelPassword.TabIndex = 3;
			this.labelPassword.Text = "Password:";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(104, 40);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new System.Drawing.Size(184, 24);
			this.textBoxPassword.TabIndex = 4;
			this.textBoxPassword.Text = "";
			// 
			// textBoxSql
			// 
			this.textBoxSql.AcceptsReturn = true;
			this.textBoxSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxSql.Location = new System.Drawing.Point(8, 72);
			this.textBoxSql.Multiline = true;
			this.textBoxSql.Name = "textBoxSql";
			this.textBoxSql.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxSql.Size = new System.Drawing.Size(592, 120);
			this.textBoxSql.TabIndex = 5;
			this.textBoxSql.Text = "";
			// 
			// buttonExecute
			// 
			this.buttonExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonExecute.Location = new System.Drawing.Point(608, 72);
			this.buttonExecute.Name = "buttonExecute";
			this.buttonExecute.TabIndex = 6;
			this.buttonExecute.Text = "Execute";
			this.buttonExecute.Click += new System.EventHandler(this.buttonExecute_Click);
			// 
			// dataGridResult
			// 
			this.dataGridResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridResult.CaptionText = "Result";
			this.dataGridResult.DataMember = "";
			this.dataGridResult.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridResult.Location = new System.Drawing.Point(8, 200);
			this.dataGridResult.Name = "dataGridResult";
			this.dataGridResult.Size = new System.Drawing.Size(680, 336);
			this.dataGridResult.TabIndex = 7;
			// 
			// FrmJetSql
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 17);
			this.ClientSize = new System.Drawing.Size(696, 544);
			this.Controls.Add(this.dataGridResult);
			this.Controls.Add(this.buttonExecute);
			this.Controls.Add(this.textBoxSql);
			this.Controls.Add(this.textBoxPassword);
			this.Controls.Add(this.labelPassword);
			this.Controls.Add(this.buttonOpen);
			this.Controls.Add(this.textBoxFileName);
			this.Controls.Add(this.labelFileName);
			this.Font = new System.Drawing.Font("Arial", 10.5F);
			this.Menu = this.mainMenuJetSql;
			this.Name = "FrmJetSql";
			this.Text = "Jet Analyzer";
			this.Closed += new System.EventHandler(this.FrmJetSql_Closed);
			((System.ComponentModel.ISupportInitialize)(this.dataGridResult)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Button Actions
		private void buttonOpen_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Multiselect = false;
			openFileDialog.Filter = "Access (*.mdb)|*.mdb|All files (*.*)|*.*";
			// Cancelling leaves the current file name unchanged.
			if(openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.textBoxFileName.Text = openFileDialog.FileName;
			}
		}

		private void buttonExecute_Click(object sender, System.EventArgs e)
		{
			// A blank statement is ignored without a message.
			if(this.textBoxSql.Text.Trim().Length == 0)
				return;

			try
			{
				// Cleared first, so a failed statement leaves an empty grid rather than the
				// previous result.
				this.dataGridResult.DataSource = null;
				// A new connection on every run; nothing is kept between executions.
				OleDbConnection conn = new OleDbConnection(string.Format(CommonKit.JetConnectionString, this.textBoxFileName.Text, this.textBoxPassword.Text));
				conn.Open();
				// The inner finally closes the connection even when the command fails, and the
				// outer catch then shows the error.
				try
				{
					OleDbCommand command = new OleDbCommand(this.textBoxSql.Text, conn);
					OleDbDataReader reader = command.ExecuteReader();
					// A query fills the grid; any other statement reports the rows it affected.
					if(reader.FieldCount > 0)
					{
						DataTable table = new DataTable("Result");
						table.Load(reader);
						this.dataGridResult.DataSource = table;
					}
					else
					{
						reader.Close();
						// RecordsAffected can still be read after Close; for example, an UPDATE
						// that touches 3 rows shows "3 row(s) affected."
						MessageBox.Show(this, reader.RecordsAffected + " row(s) affected.");
					}
				}
				finally
				{
					conn.Close();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void menuItemClose_Click(object sender, System.EventArgs e)
		{
			// Closing raises Closed, whose handler restores the parent's menus.
			this.Close();
		}
		#endregion

		private void FrmJetSql_Closed(object sender, System.EventArgs e)
		{
			// Shows again the parent's menus that FrmDataQuickerTool hid before opening this window.
			FrmDataQuickerTool parent = this.MdiParent as FrmDataQuickerTool;
			// When the window has no MdiParent of type FrmDataQuickerTool, nothing is restored.
			if(parent == null) return;
			// Every top-level item is made visible, not only those that were hidden.
			foreach(MenuItem item in parent.mainMenuDataQuickerTool.MenuItems)
			{
				item.Visible = true;
			}
		}
	}
}
