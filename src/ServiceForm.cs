/*
 * Offers service tools: running a free-text command against the database, restoring the accounting
 * data from a backup file, listing tables and opening the database folder. Both constructors take
 * the data layer from the business manager; the second also puts an error message into the command
 * box so it is visible when the form opens. A typed keyword reveals the table-listing button
 * instead of running anything. Both the command and the restore ask for confirmation, with No as
 * the default button, before doing work.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Raltalin.Business;
using Raltalin.Utilities;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;

namespace Raltalin.UI {
    
    public partial class ServiceForm : RadForm {
        private System.ComponentModel.IContainer components;
        private DesertTheme desertTheme1;
        private RadGroupBox radGroupCommando;
        private RadCheckBox chkTransaction;
        private Panel panel4;
        private RadButton btnShowDbTables;
        private RadButton btnCleanCommando;
        private RadButton btnRunCommand;
        private RadTextBox txtCommand;
        private Label label1;
        private RadButton btnRestore;
        private OpenFileDialog restoreOpenFileDialog;
        private RadButton btnVersionOpenDbFolder;
        /// <summary>
        /// Data layer used only for restoring a backup.
        /// </summary>
        private readonly DataBusiness mDataBusiness;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public ServiceForm(BusinessManager businessManager) {
            InitializeComponent();
            mDataBusiness = businessManager.GetData();
        }

        public ServiceForm(BusinessManager businessManager, string pErrorMessage) {
            InitializeComponent();
            mDataBusiness = businessManager.GetData();
            txtCommand.Text = pErrorMessage;
        }


        private void btnRunCommand_Click(object sender, EventArgs e)
        {
            // The keyword check ignores case, so SUPPORT works too; it only shows btnShowDbTables
            // and runs nothing.
            if(txtCommand.Text.ToLower() == "support")
            {
                btnShowDbTables.Visible = true;
            }
            else
            {
                // The message-box theme is set before each dialog so it matches the form's Desert
                // theme.
                RadMessageBox.SetThemeName("Desert");
                DialogResult rslt = RadMessageBox.Show(this, "Är du säker på att du vill köra ett kommando?", "Kommandoverktyget", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (rslt == DialogResult.Yes)
                {
                    // The checkbox decides whether CommandoTool runs the command in a transaction;
                    // its integer result is shown as the code. Exceptions from the command are not
                    // caught here.
                    int commandoResult = CommandoTool.RunCommand(txtCommand.Text, chkTransaction.Checked);
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kommandot har utförts korrekt. [code=" + commandoResult + " ]", "", MessageBoxButtons.OK);
                }
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                RadMessageBox.SetThemeName("Desert");
                // Restoring takes three steps: a warning confirmation, the file dialog and a
                // second confirmation naming the chosen file. Declining or cancelling any step
                // leaves the data untouched.
                DialogResult rslt = RadMessageBox.Show(this, "Är du säker på att du vill återställa redovisningen från backup?\r\n\r\nAll data kommer att skrivas över med det som finns i backupen och\r\ninnehållet i den nuvarande datafilen går efter det inte att få tillbaka.\r\n\r\nSkapa gärna en backupkopia av nuvarande datafil innan du\r\nfortsätter med återställningen.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2);
                if (rslt == DialogResult.Yes)
                {
                    if(restoreOpenFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        RadMessageBox.SetThemeName("Desert");
                        rslt = RadMessageBox.Show(this, "Vill du återställa redovisningen med följande backup:\r\n\r\n" + restoreOpenFileDialog.FileName, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.YesNo, RadMessageIcon.Question, MessageBoxDefaultButton.Button2);
                        if (rslt == DialogResult.Yes)
                        {
                            // After the backup replaces the data,
                            // ApplicationUpdater.DoUpdateThings runs before the success message; a
                            // failure in either lands in the catch below, so no success message is
                            // shown.
                            mDataBusiness.Restore(restoreOpenFileDialog.FileName);
                            ApplicationUpdater.DoUpdateThings();
                            RadMessageBox.SetThemeName("Desert");
                            RadMessageBox.Show(this, "Återställning av redovisning utfördes framgångsrikt.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte återställa redovisning från backup: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        private void btnCleanCommando_Click(object sender, EventArgs e)
        {
            txtCommand.Text = "";
        }

        private void btnShowDbTables_Click(object sender, EventArgs e)
        {
            // Replaces, rather than appends to, the command box content with the table names.
            txtCommand.Text = "Tabeller:" + Environment.NewLine + CommandoTool.GetTableNames();
        }

        private void btnVersionOpenDbFolder_Click(object sender, EventArgs e)
        {
            // Takes the directory part of the current database path and passes it to
            // Process.Start.
            string folder = Path.GetDirectoryName(SettingsTool.GetCurrentDbPath());
            Process.Start(folder);
        }


    }
}
