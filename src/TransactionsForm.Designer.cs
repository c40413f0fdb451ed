namespace Raltalin.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    public partial class TransactionsForm
    {
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private Panel panel1;
        private RadButton btnAttachment;
        private RadButton btnClose;
        private ListView listViewTransactions;
        private Panel pnlBalance;
        private RadLabel lblStartingBalance;
        private RadLabel lblEndingBalance;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TransactionsForm));
            Font boldFont = new Font("Calibri", 12F, FontStyle.Bold);
            this.desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            this.panel1 = new Panel();
            this.btnAttachment = new RadButton();
            this.btnClose = new RadButton();
            this.listViewTransactions = new ListView();
            this.pnlBalance = new Panel();
            this.lblStartingBalance = new RadLabel();
            this.lblEndingBalance = new RadLabel();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.SuspendLayout();
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Size = new Size(560, 40);
            this.btnAttachment.Font = boldFont;
            this.btnAttachment.Location = new Point(10, 6);
            this.btnAttachment.Size = new Size(160, 28);
            this.btnAttachment.Text = "Registrera bilaga";
            this.btnAttachment.ThemeName = "Desert";
            this.panel1.Controls.Add(this.btnAttachment);
            this.btnAttachment.Click += this.btnAttachment_Click;
            this.btnClose.Font = boldFont;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(176, 6);
            this.btnClose.Size = new Size(100, 28);
            this.btnClose.Text = "Stäng";
            this.btnClose.ThemeName = "Desert";
            this.panel1.Controls.Add(this.btnClose);
            this.listViewTransactions.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4 });
            this.listViewTransactions.Dock = DockStyle.Fill;
            this.listViewTransactions.FullRowSelect = true;
            this.listViewTransactions.HideSelection = false;
            this.listViewTransactions.MultiSelect = false;
            this.listViewTransactions.Tag = "dayofyear,name,amount,verificationno";
            this.listViewTransactions.View = View.Details;
            this.listViewTransactions.SelectedIndexChanged += this.listViewTransactions_SelectedIndexChanged;
            this.listViewTransactions.DoubleClick += this.btnAttachment_Click;
            this.pnlBalance.Dock = DockStyle.Top;
            this.pnlBalance.Size = new Size(560, 34);
            this.lblStartingBalance.Location = new Point(10, 6);
            this.lblStartingBalance.Size = new Size(260, 22);
            this.lblStartingBalance.ThemeName = "Desert";
            this.pnlBalance.Controls.Add(this.lblStartingBalance);
            this.lblEndingBalance.Location = new Point(280, 6);
            this.lblEndingBalance.Size = new Size(270, 22);
            this.lblEndingBalance.ThemeName = "Desert";
            this.pnlBalance.Controls.Add(this.lblEndingBalance);
            this.columnHeader1.Text = "Datum";
            this.columnHeader1.Width = 110;
            this.columnHeader2.Text = "Namn";
            this.columnHeader2.Width = 220;
            this.columnHeader3.Text = "Belopp";
            this.columnHeader3.Width = 110;
            this.columnHeader4.Text = "Verifikat nr";
            this.columnHeader4.Width = 100;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(560, 420);
            this.Controls.Add(this.listViewTransactions);
            this.Controls.Add(this.pnlBalance);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 12F);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "TransactionsForm";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Transaktioner";
            this.ThemeName = "Desert";
            this.Load += this.TransactionsForm_Load;
            this.ResumeLayout(false);
        }
    }
}
