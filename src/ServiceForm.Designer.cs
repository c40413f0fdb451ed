namespace Raltalin.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    public partial class ServiceForm
    {
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ServiceForm));
            Font boldFont = new Font("Calibri", 12F, FontStyle.Bold);
            this.desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            this.radGroupCommando = new RadGroupBox();
            this.txtCommand = new RadTextBox();
            this.label1 = new Label();
            this.panel4 = new Panel();
            this.chkTransaction = new RadCheckBox();
            this.btnRunCommand = new RadButton();
            this.btnCleanCommando = new RadButton();
            this.btnShowDbTables = new RadButton();
            this.btnRestore = new RadButton();
            this.btnVersionOpenDbFolder = new RadButton();
            this.restoreOpenFileDialog = new OpenFileDialog();
            this.SuspendLayout();
            this.radGroupCommando.Dock = DockStyle.Fill;
            this.radGroupCommando.HeaderText = "Kommandoverktyg";
            this.radGroupCommando.ThemeName = "Desert";
            this.txtCommand.Dock = DockStyle.Fill;
            this.txtCommand.Multiline = true;
            this.txtCommand.ScrollBars = ScrollBars.Vertical;
            this.txtCommand.ThemeName = "Desert";
            this.radGroupCommando.Controls.Add(this.txtCommand);
            this.label1.Dock = DockStyle.Top;
            this.label1.Size = new Size(600, 24);
            this.label1.Text = "Programmet kunde inte starta normalt. Meddelande eller kommando:";
            this.radGroupCommando.Controls.Add(this.label1);
            this.panel4.Dock = DockStyle.Bottom;
            this.panel4.Size = new Size(600, 76);
            this.radGroupCommando.Controls.Add(this.panel4);
            this.chkTransaction.Checked = true;
            this.chkTransaction.Location = new Point(6, 6);
            this.chkTransaction.Size = new Size(250, 22);
            this.chkTransaction.Text = "Använd transaktion";
            this.chkTransaction.ThemeName = "Desert";
            this.panel4.Controls.Add(this.chkTransaction);
            this.btnRunCommand.Font = boldFont;
            this.btnRunCommand.Location = new Point(6, 40);
            this.btnRunCommand.Size = new Size(80, 28);
            this.btnRunCommand.Text = "Kör";
            this.btnRunCommand.ThemeName = "Desert";
            this.panel4.Controls.Add(this.btnRunCommand);
            this.btnRunCommand.Click += this.btnRunCommand_Click;
            this.btnCleanCommando.Font = boldFont;
            this.btnCleanCommando.Location = new Point(92, 40);
            this.btnCleanCommando.Size = new Size(80, 28);
            this.btnCleanCommando.Text = "Rensa";
            this.btnCleanCommando.ThemeName = "Desert";
            this.panel4.Controls.Add(this.btnCleanCommando);
            this.btnCleanCommando.Click += this.btnCleanCommando_Click;
            this.btnShowDbTables.Font = boldFont;
            this.btnShowDbTables.Location = new Point(178, 40);
            this.btnShowDbTables.Size = new Size(120, 28);
            this.btnShowDbTables.Text = "Visa tabeller";
            this.btnShowDbTables.Visible = false;
            this.btnShowDbTables.ThemeName = "Desert";
            this.panel4.Controls.Add(this.btnShowDbTables);
            this.btnShowDbTables.Click += this.btnShowDbTables_Click;
            this.btnRestore.Font = boldFont;
            this.btnRestore.Location = new Point(304, 40);
            this.btnRestore.Size = new Size(140, 28);
            this.btnRestore.Text = "Återställ...";
            this.btnRestore.ThemeName = "Desert";
            this.panel4.Controls.Add(this.btnRestore);
            this.btnRestore.Click += this.btnRestore_Click;
            this.btnVersionOpenDbFolder.Font = boldFont;
            this.btnVersionOpenDbFolder.Location = new Point(450, 40);
            this.btnVersionOpenDbFolder.Size = new Size(150, 28);
            this.btnVersionOpenDbFolder.Text = "Öppna mapp";
            this.btnVersionOpenDbFolder.ThemeName = "Desert";
            this.panel4.Controls.Add(this.btnVersionOpenDbFolder);
            this.btnVersionOpenDbFolder.Click += this.btnVersionOpenDbFolder_Click;
            this.restoreOpenFileDialog.Filter = "Datafil (*.sqlite)|*.sqlite|Alla filer (*.*)|*.*";
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(620, 420);
            this.Controls.Add(this.radGroupCommando);
            this.Font = new Font("Calibri", 12F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "ServiceForm";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Servicefönster";
            this.ThemeName = "Desert";
            this.ResumeLayout(false);
        }
    }
}
