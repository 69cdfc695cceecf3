/*
 * Windows Forms dialog that lists the database types found in DbSchema.config, fills the
 * connection fields from the chosen type, and shows OLE DB schema tables in a grid. The form's
 * Load event reads the config into mDoc and fills the combo box. Each selection change copies that
 * type's connection template and field defaults into the text boxes. On Show, the template is
 * formatted with the text box values, a connection is opened, and each checked box in the group
 * box is mapped by its caption to an OleDbSchemaGuid field, whose schema table is added to a
 * DataSet bound to the grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Configuration;
using System.Data;
using System.Reflection;
using System.Data.OleDb;
using System.Xml;
using System.Xml.XPath;


namespace DataQuicker.Tool
{
	/// <summary>
	/// Summary description for FrmDbSchema.
	/// </summary>
	public class FrmDbSchema : System.Windows.Forms.Form
	{
        private Label labelDbType;
        private Label labelUser;
        private Label labelPassword;
        private Label labelDataSource;
        private TextBox textBoxDataSource;
        private Button buttonOpen;
        private GroupBox groupBoxDbSchemaInfo;
        private CheckBox checkBoxColumns;
        private CheckBox checkBoxTables;
        private CheckBox checkBoxPrimaryKeys;
        private CheckBox checkBoxViews;
        private Button buttonShowDbSchema;
        private DataGrid dataGridDbSchema;
        private Button buttonExit;
        private Label labelDatabase;
        private TextBox textBoxDatabase;
        private TextBox textBoxUser;
        private TextBox textBoxPassword;
        private Label labelConnectionString;
        private TextBox textBoxConnectionString;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private ComboBox comboBoxDbType;

        public FrmDbSchema()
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
				if( components != null )
					components.Dispose();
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
            this.labelDbType = new Label();
            this.comboBoxDbType = new ComboBox();
            this.labelDataSource = new Label();
            this.labelUser = new Label();
            this.labelPassword = new Label();
            this.textBoxDataSource = new TextBox();
            this.textBoxUser = new TextBox();
            this.textBoxPassword = new TextBox();
            this.buttonOpen = new Button();
            this.checkBoxColumns = new CheckBox();
            this.groupBoxDbSchemaInfo = new GroupBox();
            this.checkBoxViews = new CheckBox();
            this.checkBoxPrimaryKeys = new CheckBox();
            this.checkBoxTables = new CheckBox();
            this.buttonShowDbSchema = new Button();
            this.dataGridDbSchema = new DataGrid();
            this.buttonExit = new Button();
            this.textBoxDatabase = new TextBox();
            this.labelDatabase = new Label();
            this.textBoxConnectionString = new TextBox();
            this.labelConnectionString = new Label();
            this.groupBoxDbSchemaInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDbSchema)).BeginInit();
            this.SuspendLayout();

            // 
            // labelDbType
            // 
            this.labelDbType.Font = new Font("Arial", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.labelDbType.Location = new Point(8, 12);
            this.labelDbType.Name = "labelDbType";
            this.labelDbType.Size = new Size(112, 16);
            this.labelDbType.TabIndex = 0;
            this.labelDbType.Text = "Database Type:";


            // 
            // comboBoxDbType
            // 
            this.comboBoxDbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDbType.Location = new Point(120, 8);
            this.comboBoxDbType.Name = "comboBoxDbType";
            this.comboBoxDbType.TabIndex = 1;
            this.comboBoxDbType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDbType_SelectedIndexChanged);

            // 
            // labelDataSource
            // 
            this.labelDataSource.Font = new Font("Arial", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.labelDataSource.Location = new Point(8, 64);
            this.labelDataSource.Name = "labelDataSource";
            this.labelDataSource.Size = new Size(112, 16);
            this.labelDataSource.TabIndex = 2;
            this.labelDataSource.Text = "Data Source:";

            // 
            // labelUser
            // 
            this.labelUser.Font = new Font("Arial", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.labelUser.Location = new Point(8, 112);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new Size(112, 16);
            this.labelUser.TabIndex = 3;
            this.labelUser.Text = "User:";

            // 
            // labelPassword
            // 
            this.labelPassword.Font = new Font("Arial", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.labelPassword.Location = new Point(312, 112);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new Size(112, 16);
            this.labelPassword.TabIndex = 4;
            this.labelPassword.Text = "Password:";


            // 
            // textBoxDataSource
            // 
            this.textBoxDataSource.Location = new Point(120, 56);
            this.textBoxDataSource.Name = "textBoxDataSource";
            this.textBoxDataSource.Size = new Size(368, 24);
            this.textBoxDataSource.TabIndex = 5;
            this.textBoxDataSource.Text = "";

            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new Point(120, 104);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new Size(152, 24);
            this.textBoxUser.TabIndex = 6;
            this.textBoxUser.Text = "";

            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new Point(424, 104);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new Size(152, 24);
            this.textBoxPassword.TabIndex = 7;
            this.textBoxPassword.Text = "";


            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new Point(504, 56);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.TabIndex = 8;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);

            // 
            // checkBoxColumns
            // 
            this.checkBoxColumns.Location = new Point(16, 32);
            this.checkBoxColumns.Name = "checkBoxColumns";
            this.checkBoxColumns.TabIndex = 9;
            this.checkBoxColumns.Text = "Columns";

            // 
            // groupBoxDbSchemaInfo
            // 
            this.groupBoxDbSchemaInfo.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right));
            this.groupBoxDbSchemaInfo.Controls.AddRange(new Control[] {
                                                                        this.checkBoxViews,
                                                                        this.checkBoxPrimaryKeys,
                                                                        this.checkBoxTables,
                                                                        this.checkBoxColumns});
            this.groupBoxDbSchemaInfo.Location = new Point(8, 144);
            this.groupBoxDbSchemaInfo.Name = "groupBoxDbSchemaInfo";
            this.groupBoxDbSchemaInfo.Size = new Size(568, 72);
            this.groupBoxDbSchemaInfo.TabIndex = 11;
            this.groupBoxDbSchemaInfo.TabStop = false;
            this.groupBoxDbSchemaInfo.Text = "Database Schema Infomation";

            // 
            // checkBoxViews
            // 
            this.checkBoxViews.Location = new Point(392, 32);
            this.checkBoxViews.Name = "checkBoxViews";
            this.checkBoxViews.TabIndex = 12;
            this.checkBoxViews.Text = "Views";

            // 
            // checkBoxPrimaryKeys
            // 
            this.checkBoxPrimaryKeys.Location = new Point(256, 32);
            this.checkBoxPrimaryKeys.Name = "checkBoxPrimaryKeys";
            this.checkBoxPrimaryKeys.Size = new Size(120, 24);
            this.checkBoxPrimaryKeys.TabIndex = 11;
            this.checkBoxPrimaryKeys.Text = "Primary_Keys";

            // 
            // checkBoxTables
            // 
            this.checkBoxTables.Location = new Point(136, 32);
            this.checkBoxTables.Name = "checkBoxTables";
            this.checkBoxTables.TabIndex = 10;
            this.checkBoxTables.Text = "Tables";

            // 
            // buttonShowDbSchema
            // 
            this.buttonShowDbSchema.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.buttonShowDbSchema.Location = new Point(416, 512);
            this.buttonShowDbSchema.Name = "buttonShowDbSchema";
            this.buttonShowDbSchema.TabIndex = 12;
            this.buttonShowDbSchema.Text = "Show";
            this.buttonShowDbSchema.Click += new System.EventHandler(this.buttonShowDbSchema_Click);

            // 
            // dataGridDbSchema
            // 
            this.dataGridDbSchema.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right));
            this.dataGridDbSchema.BorderStyle = BorderStyle.FixedSingle;
            this.dataGridDbSchema.CaptionText = "Database Schema";
            this.dataGridDbSchema.DataMember = "";
            this.dataGridDbSchema.FlatMode = true;
            this.dataGridDbSchema.Font = new Font("Arial", 9F);
            this.dataGridDbSchema.HeaderForeColor = SystemColors.ControlText;
            this.dataGridDbSchema.Location = new Point(8, 224);
            this.dataGridDbSchema.Name = "dataGridDbSchema";
            this.dataGridDbSchema.Size = new Size(568, 280);
            this.dataGridDbSchema.TabIndex = 13;

            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.buttonExit.Location = new Point(504, 512);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.TabIndex = 14;
            this.buttonExit.Text = "Exit";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);

            // 
            // textBoxDatabase
            // 
            this.textBoxDatabase.Location = new Point(120, 80);
            this.textBoxDatabase.Name = "textBoxDatabase";
            this.textBoxDatabase.Size = new Size(152, 24);
            this.textBoxDatabase.TabIndex = 16;
            this.textBoxDatabase.Text = "";

            // 
            // labelDatabase
            // 
            this.labelDatabase.Font = new Font("Arial", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.labelDatabase.Location = new Point(8, 88);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new Size(112, 16);
            this.labelDatabase.TabIndex = 15;
            this.labelDatabase.Text = "Database:";

            // 
            // textBoxConnectionString
            // 
            this.textBoxConnectionString.Location = new Point(120, 32);
            this.textBoxConnectionString.Name = "textBoxConnectionString";
            this.textBoxConnectionString.Size = new Size(456, 24);
            this.textBoxConnectionString.TabIndex = 18;
            this.textBoxConnectionString.Text = "";

            // 
            // labelConnectionString
            // 
            this.labelConnectionString.Font = new Font("Arial", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.labelConnectionString.Location = new Point(8, 40);
            this.labelConnectionString.Name = "labelConnectionString";
            this.labelConnectionString.Size = new Size(112, 16);
            this.labelConnectionString.TabIndex = 17;
            this.labelConnectionString.Text = "Connection Str:";

            // 
            // FrmDbSchema
            // 
            this.AutoScaleBaseSize = new Size(7, 17);
            this.ClientSize = new Size(584, 542);
            this.Controls.AddRange(new Control[] {
                                                     this.textBoxConnectionString,
                                                     this.labelConnectionString,
                                                     this.textBoxDatabase,
                                                     this.labelDatabase,
                                                     this.buttonExit,
                                                     this.dataGridDbSchema,
                                                     this.buttonShowDbSchema,
                                                     this.groupBoxDbSchemaInfo,
                                                     this.buttonOpen,
                                                     this.textBoxPassword,
                                                     this.textBoxUser,
                                                     this.textBoxDataSource,
                                                     this.labelPassword,
                                                     this.labelUser,
                                                     this.labelDataSource,
                                                     this.comboBoxDbType,
                                                     this.labelDbType});
            this.Font = new Font("Arial", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.Name = "FrmDbSchema";
            this.Text = "Database Schema Getter";
            this.Load += new System.EventHandler(this.FrmDbSchema_Load);
            this.groupBoxDbSchemaInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDbSchema)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        private void FrmDbSchema_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Any failure here, such as a missing config file, is shown in a message box and
                // leaves the combo box without items, so the form still opens.
                this.InitializeDbTypes();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
        private void InitializeDbTypes()
        {
            // load DbSchema.config 
            this.mDoc = new XmlDocument();
            // The config file must sit next to the executable; XmlDocument.Load throws if it is
            // missing or is not well-formed XML.
            string fileName = Application.StartupPath + "\\DbSchema.config";
            this.mDoc.Load(fileName);

            // The path runs from the document node, so the root element must be Configuration;
            // each DbType node needs a Name attribute, or reading Value throws.
            XmlNodeList dbTypeNodes = mDoc.SelectNodes("./Configuration/DbTypes/DbType");
            foreach (XmlNode dbTypeNode in dbTypeNodes)
            {
                this.comboBoxDbType.Items.Add(dbTypeNode.Attributes["Name"].Value);
            }
            // mDoc must already be set here, because setting the index raises SelectedIndexChanged,
            // which reads it; with no DbType nodes this line throws.
            this.comboBoxDbType.SelectedIndex = 0;
            // Exceptions from this direct call reach the Load handler's catch, while the
            // SelectedIndexChanged path reports its own.
            this.ChangeDbType(this.comboBoxDbType.SelectedItem.ToString());
        }
        private void ChangeDbType(string dbName)
        {
            try
            {
                // load DbSchema.config 
                if (this.mDoc == null)
                {
                    string fileName = Application.StartupPath + "\\DbSchema.config";
                    this.mDoc.Load(fileName);
                }
                XmlNodeList dbTypeNodes = mDoc.SelectNodes("./Configuration/DbTypes/DbType");
                foreach (XmlNode dbTypeNode in dbTypeNodes)
                {
                    // The name match is case-sensitive and the loop does not stop at a match, so
                    // if two DbType nodes share a name, the last one's values remain.
                    if (string.Compare(dbTypeNode.Attributes["Name"].Value, dbName) == 0)
                    {
                        // Only a FileType attribute equal to "true", in any letter case, enables
                        // the file picker; a missing attribute or any other value disables it.
                        if (dbTypeNode.Attributes["FileType"] != null &&
                            string.Compare(dbTypeNode.Attributes["FileType"].Value, "true", true) == 0)
                        {
                            this.buttonOpen.Enabled = true;
                        }
                        else
                        {
                            this.buttonOpen.Enabled = false;
                        }

                        this.textBoxConnectionString.Text =
                            dbTypeNode.SelectSingleNode("ConnectionString").InnerText;

                        // Each of the DataSource, Database, User and Password child nodes needs an
                        // Enable attribute holding "true" or "false"; a missing node or other text
                        // throws. The fields are set one by one, so an error partway through
                        // leaves the earlier fields already updated.
                        this.textBoxDataSource.Enabled =
                            bool.Parse(dbTypeNode.SelectSingleNode("DataSource").Attributes["Enable"].Value);
                        this.textBoxDataSource.Text =
                            dbTypeNode.SelectSingleNode("DataSource").InnerText;

                        this.textBoxDatabase.Enabled =
                            bool.Parse(dbTypeNode.SelectSingleNode("Database").Attributes["Enable"].Value);
                        this.textBoxDatabase.Text =
                            dbTypeNode.SelectSingleNode("Database").InnerText;

                        this.textBoxUser.Enabled =
                            bool.Parse(dbTypeNode.SelectSingleNode("User").Attributes["Enable"].Value);
                        this.textBoxUser.Text =
                            dbTypeNode.SelectSingleNode("User").InnerText;

                        this.textBoxPassword.Enabled =
                            bool.Parse(dbTypeNode.SelectSingleNode("Password").Attributes["Enable"].Value);
                        this.textBoxPassword.Text =
                            dbTypeNode.SelectSingleNode("Password").InnerText;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is wrapped in one exception whose message the callers show, with
                // the original error kept as the inner exception.
                throw new Exception(
                    "There are something wrong in Section DbTypes of App.config application configuration file.", ex);
            }
        }
        private void comboBoxDbType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.ChangeDbType(this.comboBoxDbType.SelectedItem.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// The template's placeholders take the values in a fixed order: {0} data source, {1} user,
        /// {2} password, {3} database. For example, "Data Source={0};Initial Catalog={3}" with
        /// "srv" and "db" gives "Data Source=srv;Initial Catalog=db". Literal braces in the
        /// template make string.Format throw.
        /// </summary>
        private string ConnectionString
        {
            get
            {
                // An empty or blank template yields an empty string, which the Show handler treats
                // as no database type being chosen.
                if (this.textBoxConnectionString.Text.Trim().Length == 0) return "";

                string connectionString = this.textBoxConnectionString.Text.Trim();
                connectionString = string.Format(connectionString,
                        this.textBoxDataSource.Text, this.textBoxUser.Text, this.textBoxPassword.Text,
                        this.textBoxDatabase.Text);
                
                return connectionString;
            }
        }
        private void buttonOpen_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = false;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
				// The chosen path becomes the data source, so it fills placeholder {0} of the
				// template.
				this.textBoxDataSource.Text = openFileDialog.FileName;
            }
        }
        private void buttonShowDbSchema_Click(object sender, System.EventArgs e)
        {
			try 
			{
				// The grid is cleared first, so a failed request leaves it empty rather than
				// showing earlier results.
				this.dataGridDbSchema.DataSource = null;

                string connectionString = this.ConnectionString;
                if (connectionString.Length == 0)
                {
                    MessageBox.Show(this, "Please select the database type first.");
                    return;
                }

                // Open connection
                OleDbConnection conn = new OleDbConnection(connectionString);
                conn.Open();

				try
				{
					DataSet schemas = new DataSet("Schemas");
                    DataTable dataTable = null;

                    // Tables are added in the group box's control order (Views, Primary_Keys,
                    // Tables, Columns), not the on-screen order; with nothing checked, an empty
                    // DataSet is bound.
                    for (int i = 0, iMax = this.groupBoxDbSchemaInfo.Controls.Count; i < iMax; i++)
                    {
                        Control control = this.groupBoxDbSchemaInfo.Controls[i];
                        if( control is CheckBox && (control as CheckBox).Checked )
                        {
                            // The checkbox caption is the lookup key, so renaming a caption breaks
                            // the mapping unless it still matches an OleDbSchemaGuid field name.
                            string schemaName = control.Text;
                            Guid schemaTypeGuid = this.GetOleDbSchemaGuid( schemaName );
                            // GetOleDbSchemaTable
                            dataTable = conn.GetOleDbSchemaTable( schemaTypeGuid, null);
                            schemas.Tables.Add( dataTable );
                        }
                    }
				    this.dataGridDbSchema.DataSource = schemas;
				}
				finally
				{
					// The connection is closed even when a schema request fails; the outer catch
					// then shows the error.
					conn.Close();
				}
			} 
			catch (Exception ex) 
			{
				// The message adds the exception's Source and the method it was thrown from
				// (TargetSite) on separate lines.
				string message = ex.Message;
				message += Environment.NewLine;
				message += ex.Source;
				message += Environment.NewLine;
				message += ex.TargetSite;
				MessageBox.Show( this, message );
			}
        }
        /// <summary>
        /// The name is matched against the public field names of OleDbSchemaGuid, ignoring case,
        /// and the Guid stored in that field is returned.
        /// </summary>
        private Guid GetOleDbSchemaGuid(string name)
        {
            OleDbSchemaGuid oleDbSchemaGuid = new OleDbSchemaGuid();

            Type type = oleDbSchemaGuid.GetType();
            FieldInfo[] fields = type.GetFields();
            foreach( FieldInfo field in fields )
            {
                if( string.Compare(field.Name, name, true) == 0 )
                {
                    return (Guid)field.GetValue( oleDbSchemaGuid );
                }
            }
			// This is reached only when no field name matches, and the outer catch in the Show
			// handler displays it.
			throw new Exception( "The reflector name " + name + " cannot be found in enum OleDbSchemaGuid." );
        }

        private void buttonExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The document is loaded once in InitializeDbTypes and then read by ChangeDbType on every
        /// type change.
        /// </summary>
        private XmlDocument mDoc;
    }
}
