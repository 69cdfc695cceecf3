using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataQuicker.Tool
{
	/// <summary>
	/// Summary description for FrmCopyright.
	/// </summary>
	public class FrmCopyright : System.Windows.Forms.Form
	{
		#region Widgets
		
		private System.Windows.Forms.Label labelProductName;
		private System.Windows.Forms.TextBox textBoxProductName;
		private System.Windows.Forms.TextBox textBoxAuthor;
		private System.Windows.Forms.Label labelAuthor;
		private System.Windows.Forms.TextBox textBoxContact;
		private System.Windows.Forms.Label labelContact;
		private System.Windows.Forms.TextBox textBoxCopyright;
		private System.Windows.Forms.TextBox textBoxDeclaration;

		#endregion Widgets

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public FrmCopyright()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on the explicit Dispose path; when disposing is false,
			// only the base cleanup runs.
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
			this.labelProductName = new System.Windows.Forms.Label();
			this.textBoxProductName = new System.Windows.Forms.TextBox();
			this.textBoxAuthor = new System.Windows.Forms.TextBox();
			this.labelAuthor = new System.Windows.Forms.Label();
			this.textBoxContact = new System.Windows.Forms.TextBox();
			this.labelContact = new System.Windows.Forms.Label();
			this.textBoxCopyright = new System.Windows.Forms.TextBox();
			this.textBoxDeclaration = new System.Windows.Forms.TextBox();
			this.textBoxVersion = new System.Windows.Forms.TextBox();
			this.labelVersion = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelProductName
			// 
			this.labelProductName.Location = new System.Drawing.Point(8, 12);
			this.labelProductName.Name = "labelProductName";
			this.labelProductName.Size = new System.Drawing.Size(104, 23);
			this.labelProductName.TabIndex = 0;
			this.labelProductName.Text = "Product Name:";
			// 
			// textBoxProductName
			// 
			this.textBoxProductName.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxProductName.Enabled = false;
			this.textBoxProductName.Location = new System.Drawing.Point(112, 8);
			this.textBoxProductName.Name = "textBoxProductName";
			this.textBoxProductName.Size = new System.Drawing.Size(224, 24);
			this.textBoxProductName.TabIndex = 1;
			this.textBoxProductName.Text = "DataQuicker Tools";
			// 
			// textBoxAuthor
			// 
			this.textBoxAuthor.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxAuthor.Enabled = false;
			this.textBoxAuthor.Location = new System.Drawing.Point(112, 72);
			this.textBoxAuthor.Name = "textBoxAuthor";
			this.textBoxAuthor.Size = new System.Drawing.Size(224, 24);
			this.textBoxAuthor.TabIndex = 3;
			this.textBoxAuthor.Text = "Cysanix";
			// 
			// labelAuthor
			// 
			this.labelAuthor.Location = new System.Drawing.Point(8, 72);
			this.labelAuthor.Name = "labelAuthor";
			this.labelAuthor.Size = new System.Drawing.Size(104, 23);
			this.labelAuthor.TabIndex = 2;
			this.labelAuthor.Text = "Author:";
			// 
			// textBoxContact
			// 
			this.textBoxContact.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxContact.Enabled = false;
			this.textBoxContact.Location = new System.Drawing.Point(112, 104);
			this.textBoxContact.Name = "textBoxContact";
			this.textBoxContact.Size = new System.Drawing.Size(224, 24);
			this.textBoxContact.TabIndex = 5;
			this.textBoxContact.Text = "author@mail.example";
			// 
			// labelContact
			// 
			this.labelContact.Location = new System.Drawing.Point(8, 104);
			this.labelContact.Name = "labelContact";
			this.labelContact.Size = new System.Drawing.Size(104, 23);
			this.labelContact.TabIndex = 4;
			this.labelContact.Text = "Contact:";
			// 
			// textBoxCopyright
			// 
			this.textBoxCopyright.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxCopyright.Enabled = false;
			this.textBoxCopyright.Location = new System.Drawing.Point(8, 200);
			this.textBoxCopyright.Multiline = true;
			this.textBoxCopyright.Name = "textBoxCopyright";
			this.textBoxCopyright.Size = new System.Drawing.Size(328, 40);
			this.textBoxCopyright.TabIndex = 6;
			this.textBoxCopyright.Text = "Copyright(c)2005, Cysanix \r\nAll right reserved";
			this.textBoxCopyright.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxDeclaration
			// 
			this.textBoxDeclaration.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxDeclaration.Enabled = false;
			this.textBoxDeclaration.Location = new System.Drawing.Point(8, 136);
			this.textBoxDeclaration.Multiline = true;
			this.textBoxDeclaration.Name = "textBoxDeclaration";
			this.textBoxDeclaration.Size = new System.Drawing.Size(328, 56);
			this.textBoxDeclaration.TabIndex = 7;
			this.textBoxDeclaration.Text = "This product is designed for configuration and code generation of DataQuicker.It\'s" +
				" based on DataQuicker framework.";
			// 
			// textBoxVersion
			// 
			this.textBoxVersion.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxVersion.Enabled = false;
			this.textBoxVersion.Location = new System.Drawing.Point(112, 40);
			this.textBoxVersion.Name = "textBoxVersion";
			this.textBoxVersion.Size = new System.Drawing.Size(224, 24);
			this.textBoxVersion.TabIndex = 9;
			this.textBoxVersion.Text = "0.9 Alpha";
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(8, 40);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(104, 23);
			this.labelVersion.TabIndex = 8;
			this.labelVersion.Text = "Version:";
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(144, 248);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.TabIndex = 10;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// FrmCopyright
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 17);
			this.ClientSize = new System.Drawing.Size(344, 280);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.textBoxVersion);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.textBoxDeclaration);
			this.Controls.Add(this.textBoxCopyright);
			this.Controls.Add(this.textBoxContact);
			this.Controls.Add(this.labelContact);
			this.Controls.Add(this.textBoxAuthor);
			this.Controls.Add(this.labelAuthor);
			this.Controls.Add(this.textBoxProductName);
			this.Controls.Add(this.labelProductName);
			this.Font = new System.Drawing.Font("Arial", 10.5F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmCopyright";
			this.Text = "Copyright";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// These three controls are declared after InitializeComponent, but it creates and adds
		/// them like the others.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxVersion;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Button buttonClose;

		/// <summary>
		/// Closing the form is this button's only action.
		/// </summary>
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
