namespace Raltalin.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    public partial class ReportViewerForm
    {
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private Panel panel1;
        private RadButton btnClose;
        private RadTextBox txtReport;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportViewerForm));
            Font boldFont = new Font("Calibri", 12F, FontStyle.Bold);
            this.desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            this.panel1 = new Panel();
            this.btnClose = new RadButton();
            this.txtReport = new RadTextBox();
            this.SuspendLayout();
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Size = new Size(760, 40);
            this.btnClose.Font = boldFont;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(10, 6);
            this.btnClose.Size = new Size(100, 28);
            this.btnClose.Text = "Stäng";
            this.btnClose.ThemeName = "Desert";
            this.panel1.Controls.Add(this.btnClose);
            this.txtReport.Dock = DockStyle.Fill;
            this.txtReport.Font = new Font(FontFamily.GenericMonospace, 10F);
            this.txtReport.Multiline = true;
            this.txtReport.ReadOnly = true;
            this.txtReport.ScrollBars = ScrollBars.Both;
            this.txtReport.WordWrap = false;
            this.txtReport.ThemeName = "Desert";
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(760, 620);
            this.Controls.Add(this.txtReport);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 12F);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "ReportViewerForm";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Utskrift";
            this.ThemeName = "Desert";
            this.ResumeLayout(false);
        }
    }
}
