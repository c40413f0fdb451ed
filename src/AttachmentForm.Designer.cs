using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;

namespace Raltalin.UI
{
    public partial class AttachmentForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AttachmentForm));
            this.desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            this.panel1 = new Panel();
            this.btnAbort = new Telerik.WinControls.UI.RadButton();
            this.btnSave = new Telerik.WinControls.UI.RadButton();
            this.pnlAttachment = new Panel();
            this.btnGetCandidates = new Telerik.WinControls.UI.RadButton();
            this.txtVerificationNo = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel3 = new RadLabel();
            this.txtDescription = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.lblName = new Telerik.WinControls.UI.RadLabel();
            this.txtName = new Telerik.WinControls.UI.RadTextBox();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.btnAbort)).BeginInit();
            ((ISupportInitialize)(this.btnSave)).BeginInit();
            this.pnlAttachment.SuspendLayout();
            ((ISupportInitialize)(this.btnGetCandidates)).BeginInit();
            ((ISupportInitialize)(this.txtVerificationNo)).BeginInit();
            ((ISupportInitialize)(this.radLabel3)).BeginInit();
            ((ISupportInitialize)(this.txtDescription)).BeginInit();
            ((ISupportInitialize)(this.radLabel2)).BeginInit();
            ((ISupportInitialize)(this.radLabel1)).BeginInit();
            ((ISupportInitialize)(this.lblName)).BeginInit();
            ((ISupportInitialize)(this.txtName)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAbort);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 113);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(404, 40);
            this.panel1.TabIndex = 3;
            // 
            // btnAbort
            // 
            this.btnAbort.AutoSize = true;
            this.btnAbort.DialogResult = DialogResult.Cancel;
            this.btnAbort.Dock = DockStyle.Left;
            this.btnAbort.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAbort.Location = new Point(100, 0);
            this.btnAbort.MinimumSize = new Size(100, 0);
            this.btnAbort.Name = "btnAbort";
            // 
            // 
            // 
            this.btnAbort.RootElement.MinSize = new Size(100, 0);
            this.btnAbort.Size = new Size(100, 28);
            this.btnAbort.TabIndex = 1;
            this.btnAbort.Text = "Avbryt";
            this.btnAbort.ThemeName = "Desert";
            // 
            // btnSave
            // 
            this.btnSave.AutoSize = true;
            this.btnSave.Dock = DockStyle.Left;
            this.btnSave.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new Point(0, 0);
            this.btnSave.MinimumSize = new Size(100, 0);
            this.btnSave.Name = "btnSave";
            // 
            // 
            // 
            this.btnSave.RootElement.MinSize = new Size(100, 0);
            this.btnSave.Size = new Size(100, 28);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Spara";
            this.btnSave.ThemeName = "Desert";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // pnlAttachment
            // 
            this.pnlAttachment.Controls.Add(this.btnGetCandidates);
            this.pnlAttachment.Controls.Add(this.txtVerificationNo);
            this.pnlAttachment.Controls.Add(this.radLabel3);
            this.pnlAttachment.Controls.Add(this.txtDescription);
            this.pnlAttachment.Controls.Add(this.radLabel2);
            this.pnlAttachment.Controls.Add(this.radLabel1);
            this.pnlAttachment.Controls.Add(this.lblName);
            this.pnlAttachment.Controls.Add(this.txtName);
            this.pnlAttachment.Dock = DockStyle.Top;
            this.pnlAttachment.Location = new Point(0, 0);
            this.pnlAttachment.Name = "pnlAttachment";
            this.pnlAttachment.Size = new Size(404, 110);
            this.pnlAttachment.TabIndex = 4;
            // 
            // btnGetCandidates
            // 
            this.btnGetCandidates.AutoSize = true;
            this.btnGetCandidates.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnGetCandidates.Image = Raltalin.UI.Properties.Resources.add2;
            this.btnGetCandidates.Location = new Point(366, 7);
            this.btnGetCandidates.Name = "btnGetCandidates";
            this.btnGetCandidates.Size = new Size(30, 30);
            this.btnGetCandidates.TabIndex = 16;
            this.btnGetCandidates.ThemeName = "Desert";
            this.btnGetCandidates.Click += new EventHandler(btnGetCandidates_Click);
            // 
            // txtVerificationNo
            // 
            this.txtVerificationNo.Location = new Point(110, 73);
            this.txtVerificationNo.MaxLength = 30;
            this.txtVerificationNo.Name = "txtVerificationNo";
            this.txtVerificationNo.Size = new Size(72, 27);
            this.txtVerificationNo.TabIndex = 2;
            this.txtVerificationNo.Tag = "attachmentno";
            this.txtVerificationNo.ThemeName = "Desert";
            this.txtVerificationNo.KeyPress += new KeyPressEventHandler(this.txtVerificationNo_KeyPress);
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new Point(86, 137);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new Size(2, 2);
            this.radLabel3.TabIndex = 12;
            this.radLabel3.TextWrap = true;
            this.radLabel3.ThemeName = "Desert";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new Point(110, 40);
            this.txtDescription.MaxLength = 30;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(245, 27);
            this.txtDescription.TabIndex = 1;
            this.txtDescription.Tag = "description";
            this.txtDescription.ThemeName = "Desert";
            // 
            // radLabel2
            // 
            this.radLabel2.BackColor = Color.White;
            this.radLabel2.Font = new Font("Calibri", 12F);
            this.radLabel2.ForeColor = Color.Black;
            this.radLabel2.Location = new Point(3, 78);
            this.radLabel2.Name = "radLabel2";
            // 
            // 
            // 
            this.radLabel2.RootElement.ForeColor = Color.Black;
            this.radLabel2.Size = new Size(64, 22);
            this.radLabel2.TabIndex = 7;
            this.radLabel2.Text = "Bilaga nr";
            this.radLabel2.TextWrap = true;
            this.radLabel2.ThemeName = "Desert";
            // 
            // radLabel1
            // 
            this.radLabel1.BackColor = Color.White;
            this.radLabel1.Font = new Font("Calibri", 12F);
            this.radLabel1.ForeColor = Color.Black;
            this.radLabel1.Location = new Point(3, 45);
            this.radLabel1.Name = "radLabel1";
            // 
            // 
            // 
            this.radLabel1.RootElement.ForeColor = Color.Black;
            this.radLabel1.Size = new Size(83, 22);
            this.radLabel1.TabIndex = 6;
            this.radLabel1.Text = "Beskrivning";
            this.radLabel1.TextWrap = true;
            this.radLabel1.ThemeName = "Desert";
            // 
            // lblName
            // 
            this.lblName.BackColor = Color.White;
            this.lblName.Font = new Font("Calibri", 12F);
            this.lblName.ForeColor = Color.Black;
            this.lblName.Location = new Point(3, 12);
            this.lblName.Name = "lblName";
            // 
            // 
            // 
            this.lblName.RootElement.ForeColor = Color.Black;
            this.lblName.Size = new Size(46, 22);
            this.lblName.TabIndex = 5;
            this.lblName.Text = "Namn";
            this.lblName.TextWrap = true;
            this.lblName.ThemeName = "Desert";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(110, 7);
            this.txtName.MaxLength = 30;
            this.txtName.Name = "txtName";
            this.txtName.NullText = "Skriv eller hämta ett namn";
            this.txtName.Size = new Size(245, 27);
            this.txtName.TabIndex = 0;
            this.txtName.Tag = "name";
            this.txtName.ThemeName = "Desert";
            // 
            // AttachmentForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnAbort;
            this.ClientSize = new Size(404, 153);
            this.Controls.Add(this.pnlAttachment);
            this.Controls.Add(this.panel1);
            this.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "AttachmentForm";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Bilaga";
            this.ThemeName = "Desert";
            this.Load += new EventHandler(this.AttachmentForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.btnAbort)).EndInit();
            ((ISupportInitialize)(this.btnSave)).EndInit();
            this.pnlAttachment.ResumeLayout(false);
            this.pnlAttachment.PerformLayout();
            ((ISupportInitialize)(this.btnGetCandidates)).EndInit();
            ((ISupportInitialize)(this.txtVerificationNo)).EndInit();
            ((ISupportInitialize)(this.radLabel3)).EndInit();
            ((ISupportInitialize)(this.txtDescription)).EndInit();
            ((ISupportInitialize)(this.radLabel2)).EndInit();
            ((ISupportInitialize)(this.radLabel1)).EndInit();
            ((ISupportInitialize)(this.lblName)).EndInit();
            ((ISupportInitialize)(this.txtName)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
