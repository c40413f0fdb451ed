namespace Raltalin.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    public partial class AttachmentCandidatesForm
    {
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private Panel panel1;
        private RadButton btnSave;
        private RadButton btnAbort;
        private ListBox listCandidates;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AttachmentCandidatesForm));
            Font boldFont = new Font("Calibri", 12F, FontStyle.Bold);
            this.desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            this.panel1 = new Panel();
            this.btnSave = new RadButton();
            this.btnAbort = new RadButton();
            this.listCandidates = new ListBox();
            this.SuspendLayout();
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Size = new Size(340, 40);
            this.btnSave.Font = boldFont;
            this.btnSave.Location = new Point(10, 6);
            this.btnSave.Size = new Size(100, 28);
            this.btnSave.Text = "Välj";
            this.btnSave.ThemeName = "Desert";
            this.panel1.Controls.Add(this.btnSave);
            this.btnSave.Click += this.btnSave_Click;
            this.btnAbort.Font = boldFont;
            this.btnAbort.DialogResult = DialogResult.Cancel;
            this.btnAbort.Location = new Point(116, 6);
            this.btnAbort.Size = new Size(100, 28);
            this.btnAbort.Text = "Avbryt";
            this.btnAbort.ThemeName = "Desert";
            this.panel1.Controls.Add(this.btnAbort);
            this.listCandidates.Dock = DockStyle.Fill;
            this.listCandidates.IntegralHeight = false;
            this.listCandidates.SelectedIndexChanged += this.listCandidates_SelectedIndexChanged;
            this.listCandidates.DoubleClick += this.btnSave_Click;
            this.AcceptButton = this.btnSave;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnAbort;
            this.ClientSize = new Size(340, 320);
            this.Controls.Add(this.listCandidates);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 12F);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "AttachmentCandidatesForm";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Hämta namn";
            this.ThemeName = "Desert";
            this.Load += this.AttachmentCandidatesForm_Load;
            this.ResumeLayout(false);
        }
    }
}
