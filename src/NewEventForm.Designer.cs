namespace Raltalin.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    public partial class NewEventForm
    {
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private Panel panel1;
        private RadButton btnSave;
        private RadButton btnAbort;
        private Panel pnlEvent;
        private RadLabel lblName;
        private RadTextBox txtName;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewEventForm));
            Font boldFont = new Font("Calibri", 12F, FontStyle.Bold);
            this.desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            this.panel1 = new Panel();
            this.btnSave = new RadButton();
            this.btnAbort = new RadButton();
            this.pnlEvent = new Panel();
            this.lblName = new RadLabel();
            this.txtName = new RadTextBox();
            this.SuspendLayout();
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Size = new Size(380, 40);
            this.btnSave.Font = boldFont;
            this.btnSave.Location = new Point(10, 6);
            this.btnSave.Size = new Size(100, 28);
            this.btnSave.Text = "Spara";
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
            this.pnlEvent.Dock = DockStyle.Fill;
            this.lblName.Location = new Point(10, 13);
            this.lblName.Size = new Size(65, 22);
            this.lblName.Text = "Namn";
            this.lblName.ThemeName = "Desert";
            this.pnlEvent.Controls.Add(this.lblName);
            this.txtName.Location = new Point(80, 10);
            this.txtName.Size = new Size(280, 27);
            this.txtName.MaxLength = 50;
            this.txtName.Tag = "name";
            this.txtName.ThemeName = "Desert";
            this.pnlEvent.Controls.Add(this.txtName);
            this.AcceptButton = this.btnSave;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnAbort;
            this.ClientSize = new Size(380, 100);
            this.Controls.Add(this.pnlEvent);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 12F);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "NewEventForm";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Händelse";
            this.ThemeName = "Desert";
            this.Load += this.NewEventForm_Load;
            this.ResumeLayout(false);
        }
    }
}
