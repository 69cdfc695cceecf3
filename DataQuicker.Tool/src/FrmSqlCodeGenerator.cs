/*
 * A Windows Forms tool that loads a database's schema through one shared CodeGenerator and
 * produces source code for a chosen table or view. On load it fills the primary key choices and
 * restores saved settings from CodeGeneratorConfiguration. Connect reads the schema, fills the
 * table list and enables Generate. Generate passes the table, namespace and provider name, along
 * with the chosen key type, and shows the result. Save writes the current fields back, and Copy
 * All puts the output on the clipboard.
 */
namespace DataQuicker.Tool
{
	using System;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Windows.Forms;
	using DataQuicker.Framework;
	
	public class FrmSqlCodeGenerator : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxDbConnectionString;
		private System.Windows.Forms.Label labelDbConnectionString;
		private System.Windows.Forms.Button buttonConnect;
		private System.Windows.Forms.Label labelTables;
		private System.Windows.Forms.ComboBox comboBoxTablesAndViews;
		private System.Windows.Forms.Label labelNameSpace;
		private System.Windows.Forms.TextBox textBoxNameSpace;
		private System.Windows.Forms.TextBox textBoxSourceCode;
		private System.Windows.Forms.Button buttonGenerate;
		private System.Windows.Forms.Label labelSourceCode;
		private System.Windows.Forms.Button buttonExit;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Label labelProviderName;
		private System.Windows.Forms.TextBox textBoxProviderName;
		private System.Windows.Forms.Label labelPrimaryKeyType;
		private System.Windows.Forms.ComboBox comboBoxPrimaryKeyType;
		private System.Windows.Forms.Button buttonCopy;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Kept for the form's lifetime so the schema loaded by Connect is still there when
		/// Generate runs.
		/// </summary>
		private CodeGenerator mCodeGenerator = new CodeGenerator();

		public FrmSqlCodeGenerator()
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

		private void InitializeComponent()
		{
			this.labelDbConnectionString = new System.Windows.Forms.Label();
			this.textBoxDbConnectionString = new System.Windows.Forms.TextBox();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.labelTables = new System.Windows.Forms.Label();
			this.comboBoxTablesAndViews = new System.Windows.Forms.ComboBox();
			this.labelNameSpace = new System.Windows.Forms.Label();
			this.textBoxNameSpace = new System.Windows.Forms.TextBox();
			this.textBoxSourceCode = new System.Windows.Forms.TextBox();
			this.buttonGenerate = new System.Windows.Forms.Button();
			this.labelSourceCode = new System.Windows.Forms.Label();
			this.buttonExit = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.textBoxProviderName = new System.Windows.Forms.TextBox();
			this.labelProviderName = new System.Windows.Forms.Label();
			this.labelPrimaryKeyType = new System.Windows.Forms.Label();
			this.comboBoxPrimaryKeyType = new System.Windows.Forms.ComboBox();
			this.buttonCopy = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelDbConnectionString
			// 
			this.labelDbConnectionString.Location = new System.Drawing.Point(8, 12);
			this.labelDbConnectionString.Name = "labelDbConnectionString";
			this.labelDbConnectionString.Size = new System.Drawing.Size(128, 16);
			this.labelDbConnectionString.TabIndex = 0;
			this.labelDbConnectionString.Text = "Connection(OLE):";
			// 
			// textBoxDbConnectionString
			// 
			this.textBoxDbConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxDbConnectionString.Location = new System.Drawing.Point(136, 8);
			this.textBoxDbConnectionString.Name = "textBoxDbConnectionString";
			this.textBoxDbConnectionString.Size = new System.Drawing.Size(464, 24);
			this.textBoxDbConnectionString.TabIndex = 1;
			this.textBoxDbConnectionString.Text = "";
			// 
			// buttonConnect
			// 
			this.buttonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonConnect.Location = new System.Drawing.Point(608, 8);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.TabIndex = 2;
			this.buttonConnect.Text = "Connect";
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			// 
			// labelTables
			// 
			this.labelTables.Location = new System.Drawing.Point(8, 44);
			this.labelTables.Name = "labelTables";
			this.labelTables.Size = new System.Drawing.Size(120, 23);
			this.labelTables.TabIndex = 3;
			this.labelTables.Text = "Tables / Views:";
			// 
			// comboBoxTablesAndViews
			// 
			this.comboBoxTablesAndViews.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTablesAndViews.Location = new System.Drawing.Point(136, 40);
			this.comboBoxTablesAndViews.Name = "comboBoxTablesAndViews";
			this.comboBoxTablesAndViews.Size = new System.Drawing.Size(464, 24);
			this.comboBoxTablesAndViews.TabIndex = 4;
			// 
			// labelNameSpace
			// 
			this.labelNameSpace.Location = new System.Drawing.Point(8, 76);
			this.labelNameSpace.Name = "labelNameSpace";
			this.labelNameSpace.TabIndex = 5;
			this.labelNameSpace.Text = "Name Space:";
			// 
			// textBoxNameSpace
			// 
			this.textBoxNameSpace.Location = new System.Drawing.Point(136, 72);
			this.textBoxNameSpace.Name = "textBoxNameSpace";
			this.textBoxNameSpace.Size = new System.Drawing.Size(184, 24);
			this.textBoxNameSpace.TabIndex = 6;
			this.textBoxNameSpace.Text = "";
			// 
			// textBoxSourceCode
			// 
			this.textBoxSourceCode.AcceptsReturn = true;
			this.textBoxSourceCode.AcceptsTab = true;
			this.textBoxSourceCode.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.textBoxSourceCode.Location = new System.Drawing.Point(8, 168);
			this.textBoxSourceCode.Multiline = true;
			this.textBoxSourceCode.Name = "textBoxSourceCode";
			this.textBoxSourceCode.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxSourceCode.Size = new System.Drawing.Size(680, 368);
			this.textBoxSourceCode.TabIndex = 7;
			this.textBoxSourceCode.Text = "";
			// 
			// buttonGenerate
			// 
			this.buttonGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonGenerate.Enabled = false;
			this.buttonGenerate.Location = new System.Drawing.Point(344, 544);
			this.buttonGenerate.Name = "buttonGenerate";
			this.buttonGenerate.TabIndex = 9;
			this.buttonGenerate.Tag = "Generate source code of entity";
			this.buttonGenerate.Text = "Generate";
			this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
			// 
			// labelSourceCode
			// 
			this.labelSourceCode.Location = new System.Drawing.Point(8, 144);
			this.labelSourceCode.Name = "labelSourceCode";
			this.labelSourceCode.TabIndex = 10;
			this.labelSourceCode.Text = "Source Code:";
			// 
			// buttonExit
			// 
			this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonExit.Location = new System.Drawing.Point(608, 544);
			this.buttonExit.Name = "buttonExit";
			this.buttonExit.TabIndex = 11;
			this.buttonExit.Text = "Exit";
			this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSave.Location = new System.Drawing.Point(520, 544);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.TabIndex = 12;
			this.buttonSave.Tag = "Save Settings";
			this.buttonSave.Text = "Save";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// textBoxProviderName
			// 
			this.textBoxProviderName.Location = new System.Drawing.Point(472, 72);
			this.textBoxProviderName.Name = "textBoxProviderName";
			this.textBoxProviderName.Size = new System.Drawing.Size(184, 24);
			this.textBoxProviderName.TabIndex = 14;
			this.textBoxProviderName.Text = "";
			// 
			// labelProviderName
			// 
			this.labelProviderName.Location = new System.Drawing.Point(344, 76);
			this.labelProviderName.Name = "labelProviderName";
			this.labelProviderName.Size = new System.Drawing.Size(112, 23);
			this.labelProviderName.TabIndex = 13;
			this.labelProviderName.Text = "Provider Name:";
			// 
			// labelPrimaryKeyType
			// 
			this.labelPrimaryKeyType.Location = new System.Drawing.Point(8, 108);
			this.labelPrimaryKeyType.Name = "labelPrimaryKeyType";
			this.labelPrimaryKeyType.Size = new System.Drawing.Size(128, 23);
			this.labelPrimaryKeyType.TabIndex = 15;
			this.labelPrimaryKeyType.Text = "Primary Key Type:";
			// 
			// comboBoxPrimaryKeyType
			// 
			this.comboBoxPrimaryKeyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPrimaryKeyType.Location = new System.Drawing.Point(136, 104);
			this.comboBoxPrimaryKeyType.Name = "comboBoxPrimaryKeyType";
			this.comboBoxPrimaryKeyType.Size = new System.Drawing.Size(184, 24);
			this.comboBoxPrimaryKeyType.TabIndex = 16;
			// 
			// buttonCopy
			// 
			this.buttonCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCopy.Location = new System.Drawing.Point(432, 544);
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.TabIndex = 17;
			this.buttonCopy.Text = "Copy All";
			this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
			// 
			// FrmSqlCodeGenerator
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 17);
			this.ClientSize = new System.Drawing.Size(696, 574);
			this.Controls.Add(this.textBoxProviderName);
			this.Controls.Add(this.textBoxSourceCode);
			this.Controls.Add(this.textBoxNameSpace);
			this.Controls.Add(this.textBoxDbConnectionString);
			this.Controls.Add(this.buttonCopy);
			this.Controls.Add(this.comboBoxPrimaryKeyType);
			this.Controls.Add(this.labelPrimaryKeyType);
			this.Controls.Add(this.labelProviderName);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonExit);
			this.Controls.Add(this.labelSourceCode);
			this.Controls.Add(this.buttonGenerate);
			this.Controls.Add(this.labelNameSpace);
			this.Controls.Add(this.comboBoxTablesAndViews);
			this.Controls.Add(this.labelTables);
			this.Controls.Add(this.buttonConnect);
			this.Controls.Add(this.labelDbConnectionString);
			this.Font = new System.Drawing.Font("Arial", 10.5F);
			this.Name = "FrmCodeGenerator";
			this.Text = "MSSQL Code Generator";
			this.Load += new System.EventHandler(this.FrmSqlCodeGenerator_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#region Button Actions
		private void buttonConnect_Click(object sender, System.EventArgs e)
		{
			// A blank or whitespace-only connection string is ignored without any message.
			if(textBoxDbConnectionString.Text.Trim().Length == 0)
				return;

			try
			{
				mCodeGenerator.GetSchema(textBoxDbConnectionString.Text);

				StringCollection tables = mCodeGenerator.GetTablesAndViewsList();

				// Binding replaces the previous list, and the first entry becomes the selection.
				comboBoxTablesAndViews.DataSource = tables;

				// Reached only when loading and listing succeed, so Generate stays disabled until
				// a first connection works.
				buttonGenerate.Enabled = true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void buttonGenerate_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With an empty table list SelectedIndex is -1, so this indexer throws and the
				// catch shows the message.
				string itemSelected =comboBoxTablesAndViews.Items[comboBoxTablesAndViews.SelectedIndex].ToString();

				// A missing table or namespace stops here quietly, but an empty provider name is
				// still passed on.
				if(Kit.IsEmpty(itemSelected) || Kit.IsEmpty(textBoxNameSpace.Text))
				{
					return;
				}

                // Set on the shared generator just before Generate so this run uses the current
                // choice.
                mCodeGenerator.PrimaryKeyType = 
                    this.comboBoxPrimaryKeyType.Items[this.comboBoxPrimaryKeyType.SelectedIndex].ToString();
				
				textBoxSourceCode.Text = mCodeGenerator.Generate(itemSelected, textBoxNameSpace.Text, textBoxProviderName.Text);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void buttonExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
		private void FrmSqlCodeGenerator_Load(object sender, System.EventArgs e)
		{
			// Selecting index 0 here means later Items[SelectedIndex] lookups always have a valid
			// index.
			this.comboBoxPrimaryKeyType.Items.AddRange(new string[]{"DQIncrease", "Guid", "None"});
			this.comboBoxPrimaryKeyType.SelectedIndex = 0;

			CodeGeneratorConfiguration cfg = new CodeGeneratorConfiguration();
			
			textBoxDbConnectionString.Text = cfg.ConnectionString;
			textBoxNameSpace.Text = cfg.NameSpace;
			textBoxProviderName.Text = cfg.ProviderName;
			// The saved key type must match an entry exactly; otherwise the DQIncrease default
			// stays selected.
			for(int i=0;i<this.comboBoxPrimaryKeyType.Items.Count;i++)
			{
				if(this.comboBoxPrimaryKeyType.Items[i].ToString() == cfg.PrimaryKeyType)
				{
					this.comboBoxPrimaryKeyType.SelectedIndex = i;
				}
			}
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// All four values are taken from the form and written together.
			CodeGeneratorConfiguration cfg = new CodeGeneratorConfiguration();
			cfg.ConnectionString = textBoxDbConnectionString.Text;
			cfg.NameSpace = textBoxNameSpace.Text;
			cfg.ProviderName = textBoxProviderName.Text;
			cfg.PrimaryKeyType = this.comboBoxPrimaryKeyType.Items[this.comboBoxPrimaryKeyType.SelectedIndex].ToString();
			cfg.Save();
		}

		private void buttonCopy_Click(object sender, System.EventArgs e)
		{
		    // Passing true asks the clipboard to keep the text after the application exits.
		    Clipboard.SetDataObject(this.textBoxSourceCode.Text,true); 
		}
	}
}
