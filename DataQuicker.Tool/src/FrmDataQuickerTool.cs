/*
 * Hosts the application as an MDI container: Main runs this form, InitializeComponent builds the
 * main menu, and each leaf menu item's click handler creates a new child window, makes this form
 * its MdiParent and shows it. Every click opens a fresh instance, so repeated clicks leave several
 * windows of the same kind open. The Jet analyzer handler also hides the top-level menu entries
 * before showing its window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace DataQuicker.Tool
{
    public class FrmDataQuickerTool : System.Windows.Forms.Form
    {
        /// <summary>
        /// Internal rather than private, so other classes in the same assembly can reach the menu;
        /// its top-level entries are File, Tool, Code Generator and About, in that order.
        /// </summary>
        internal System.Windows.Forms.MainMenu mainMenuDataQuickerTool;
        private System.Windows.Forms.MenuItem menuItemFile;
        private System.Windows.Forms.MenuItem menuItemExit;
        private System.Windows.Forms.MenuItem menuItemTool;
        private System.Windows.Forms.MenuItem menuItemDbSchema;
        private System.Windows.Forms.MenuItem menuItemAbout;
        private System.Windows.Forms.MenuItem menuItemAboutUs;
        private System.Windows.Forms.MenuItem menuItemJetAnalyzer;
        /// <summary>
        /// Sits under Code Generator as its first entry, not under Tool.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItemMSSQL;
        private System.Windows.Forms.MenuItem menuItemCodeGenerator;
        private System.Windows.Forms.MenuItem menuItemAccess;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FrmDataQuickerTool()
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
            // Contained components are released only on an explicit Dispose, not from the
            // finalizer path; components stays null unless something assigns it, hence the check.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            // Blocks on the message loop until this form closes, which ends the application.
            Application.Run(new FrmDataQuickerTool());
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenuDataQuickerTool = new System.Windows.Forms.MainMenu();
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.menuItemTool = new System.Windows.Forms.MenuItem();
            this.menuItemDbSchema = new System.Windows.Forms.MenuItem();
            this.menuItemMSSQL = new System.Windows.Forms.MenuItem();
            this.menuItemJetAnalyzer = new System.Windows.Forms.MenuItem();
            this.menuItemAbout = new System.Windows.Forms.MenuItem();
            this.menuItemAboutUs = new System.Windows.Forms.MenuItem();
            this.menuItemCodeGenerator = new System.Windows.Forms.MenuItem();
            this.menuItemAccess = new System.Windows.Forms.MenuItem();

            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItemExit});
            this.menuItemExit.Index = 0;
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);

            this.menuItemTool.Index = 1;
            this.menuItemTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItemDbSchema, this.menuItemJetAnalyzer});
            this.menuItemDbSchema.Index = 0;
            this.menuItemDbSchema.Click += new System.EventHandler(this.menuItemDbSchema_Click);
            this.menuItemMSSQL.Index = 0;
            this.menuItemMSSQL.Click += new System.EventHandler(this.menuItemMSSQL_Click);
            this.menuItemJetAnalyzer.Index = 1;
            this.menuItemJetAnalyzer.Click += new System.EventHandler(this.menuItemJetAnalyzer_Click);

            this.menuItemAbout.Index = 3;
            this.menuItemAbout.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemAboutUs });
            this.menuItemAboutUs.Index = 0;
            this.menuItemAboutUs.Click += new System.EventHandler(this.menuItemAboutUs_Click);

            this.menuItemCodeGenerator.Index = 2;
            this.menuItemCodeGenerator.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItemMSSQL, this.menuItemAccess});
            this.menuItemAccess.Index = 1;
            this.menuItemAccess.Click += new System.EventHandler(this.menuItemAccess_Click);
            
            this.mainMenuDataQuickerTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItemFile, this.menuItemTool,this.menuItemCodeGenerator,this.menuItemAbout});
            this.mainMenuDataQuickerTool.RightToLeft = System.Windows.Forms.RightToLeft.No;

            this.AutoScaleBaseSize = new System.Drawing.Size(7, 17);
            this.ClientSize = new System.Drawing.Size(872, 657);
            this.IsMdiContainer = true;
            this.Menu = this.mainMenuDataQuickerTool;
            this.Name = "FrmDataQuickerTool";
            this.Text = "DataQuicker Tool";
            this.Load += new System.EventHandler(this.FrmDataQuickerTool_Load);

            menuItemFile.Text = "F&ile";
            menuItemExit.Text = "E&xit";
            menuItemTool.Text = "Tool";
            menuItemDbSchema.Text = "Database Schema";
            menuItemMSSQL.Text="MSSQL";
            menuItemJetAnalyzer.Text = "Jet Analyzer";
            menuItemAbout.Text = "About";
            menuItemAboutUs.Text = "About us";
            menuItemCodeGenerator.Text = "Code Generator";
            menuItemAccess.Text = "Access";

            this.Font = new System.Drawing.Font("Arial", 10.5F);
        }

        #endregion

        private void menuItemExit_Click(object sender, System.EventArgs e)
        {
            // Closes this form and every open MDI child along with it.
            Application.Exit();
        }

        private void menuItemDbSchema_Click(object sender, System.EventArgs e)
        {
            FrmDbSchema frmDbSchema = new FrmDbSchema();
            // Must be set before Show so the child opens inside this form's client area; it relies
            // on IsMdiContainer being true, which InitializeComponent sets.
            frmDbSchema.MdiParent=this;
            frmDbSchema.Show();
        }

        /// <summary>
        /// Wired to Load in InitializeComponent but does nothing.
        /// </summary>
        private void FrmDataQuickerTool_Load(object sender, System.EventArgs e)
        {

        }

        private void menuItemAboutUs_Click(object sender, System.EventArgs e)
        {
            FrmCopyright frmCopyright=new FrmCopyright();
            frmCopyright.MdiParent=this;
            frmCopyright.Show();
        }

        private void menuItemJetAnalyzer_Click(object sender, System.EventArgs e)
        {
            // Hides every top-level menu (File, Tool, Code Generator, About) before opening the
            // Jet analyzer, whose own menu merges in their place; FrmJetSql shows them again when
            // it closes.
            for(int i=0;i<mainMenuDataQuickerTool.MenuItems.Count;i++)
            {
                mainMenuDataQuickerTool.MenuItems[i].Visible=false;
            }
            
            FrmJetSql frmJetSql=new FrmJetSql();
            frmJetSql.MdiParent=this;
            frmJetSql.Show();
        }

        private void menuItemMSSQL_Click(object sender, System.EventArgs e)
        {
            FrmSqlCodeGenerator frmSqlCodeGenerator=new FrmSqlCodeGenerator();
            frmSqlCodeGenerator.MdiParent=this;
            frmSqlCodeGenerator.Show();
        }

        private void menuItemAccess_Click(object sender, System.EventArgs e)
        {
            FrmJetCodeGenerator frmJetCodeGenerator=new FrmJetCodeGenerator();
            frmJetCodeGenerator.MdiParent=this;
            frmJetCodeGenerator.Show();

        }
    }
}
