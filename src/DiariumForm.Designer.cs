namespace Raltalin.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    public partial class DiariumForm
    {
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private Panel panel1;
        private RadButton btnSave;
        private RadButton btnAbort;
        private Panel pnlDiarium;
        private RadLabel lblDate;
        private RadDateTimePicker dayDateTimePicker;
        private RadLabel lblName;
        private RadTextBox txtName;
        private RadLabel lblNote;
        private RadTextBox txtNote;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DiariumForm));
            Font boldFont = new Font("Calibri", 12F, FontStyle.Bold);
            this.desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            this.panel1 = new Panel();
            this.btnSave = new RadButton();
            this.btnAbort = new RadButton();
            this.pnlDiarium = new Panel();
            this.lblDate = new RadLabel();
            this.dayDateTimePicker = new RadDateTimePicker();
            this.lblName = new RadLabel();
            this.txtName = new RadTextBox();
            this.lblNote = new RadLabel();
            this.txtNote = new RadTextBox();
            this.SuspendLayout();
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Size = new Size(420, 40);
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
            this.pnlDiarium.Dock = DockStyle.Fill;
            this.lblDate.Location = new Point(10, 13);
            this.lblDate.Size = new Size(85, 22);
            this.lblDate.Text = "Datum";
            this.lblDate.ThemeName = "Desert";
            this.pnlDiarium.Controls.Add(this.lblDate);
            this.dayDateTimePicker.Location = new Point(100, 10);
            this.dayDateTimePicker.Size = new Size(130, 27);
            this.dayDateTimePicker.Format = DateTimePickerFormat.Short;
            this.dayDateTimePicker.Culture = new System.Globalization.CultureInfo("sv-SE");
            this.dayDateTimePicker.Tag = "dayofyear";
            this.dayDateTimePicker.ThemeName = "Desert";
            this.pnlDiarium.Controls.Add(this.dayDateTimePicker);
            this.lblName.Location = new Point(10, 47);
            this.lblName.Size = new Size(85, 22);
            this.lblName.Text = "Rubrik";
            this.lblName.ThemeName = "Desert";
            this.pnlDiarium.Controls.Add(this.lblName);
            this.txtName.Location = new Point(100, 44);
            this.txtName.Size = new Size(300, 27);
            this.txtName.MaxLength = 50;
            this.txtName.Tag = "name";
            this.txtName.ThemeName = "Desert";
            this.pnlDiarium.Controls.Add(this.txtName);
            this.lblNote.Location = new Point(10, 81);
            this.lblNote.Size = new Size(85, 22);
            this.lblNote.Text = "Notering";
            this.lblNote.ThemeName = "Desert";
            this.pnlDiarium.Controls.Add(this.lblNote);
            this.txtNote.Location = new Point(100, 78);
            this.txtNote.Size = new Size(300, 140);
            this.txtNote.MaxLength = 2000;
            this.txtNote.Multiline = true;
            this.txtNote.ScrollBars = ScrollBars.Vertical;
            this.txtNote.Tag = "note";
            this.txtNote.ThemeName = "Desert";
            this.pnlDiarium.Controls.Add(this.txtNote);
            this.AcceptButton = this.btnSave;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnAbort;
            this.ClientSize = new Size(420, 274);
            this.Controls.Add(this.pnlDiarium);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 12F);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "DiariumForm";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Dagbok";
            this.ThemeName = "Desert";
            this.Load += this.DiariumForm_Load;
            this.ResumeLayout(false);
        }
    }
}
