/*
 * Edits a transfer of money between two accounts for one beneficiary and year, as a fixed dialog
 * with Save and Cancel buttons. The constructor gets two business objects from the
 * BusinessManager. On Load, BindForm takes the header row and the entry rows from them, fills the
 * top panel and fills both account combos from one shared account list. Picking an account shows
 * its ending balance. Save checks the input, copies each panel into its row (entry 0 for the from
 * side, entry 1 for the to side) and passes all of them to one update call; BindForm must have run
 * first, since it is what sets those rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Raltalin.Business;
using Raltalin.Utilities;

namespace Raltalin.UI
{
    public class TransferForm : Telerik.WinControls.UI.RadForm
    {
        #region Fields (33) 

        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private Telerik.WinControls.UI.RadButton btnAbort;
        private Telerik.WinControls.UI.RadButton btnSave;
        /// <summary>
        /// Hidden field that btnSave_Click fills with the to-account's name just before the top
        /// panel is read into the header row.
        /// </summary>
        private Telerik.WinControls.UI.RadTextBox txtName;
        private Telerik.WinControls.UI.RadTextBox txtVerificationNo;
        private Telerik.WinControls.UI.RadDateTimePicker dayDateTimePicker;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel lblName;
        private Telerik.WinControls.UI.RadTextBox txtNote;
        private Telerik.WinControls.UI.RadTextBox txtAmount;
        private Telerik.WinControls.UI.RadComboBox cboAccountFrom;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlTransaction1;
        private System.Windows.Forms.Panel pnlTransaction2;
        private System.Windows.Forms.Panel pnlTransaction3;
        /// <summary>
        /// Hidden twin of txtAmount that txtAmount_Leave keeps in step, so that reading
        /// pnlTransaction3 puts the same amount into the to-entry.
        /// </summary>
        private Telerik.WinControls.UI.RadTextBox txtAmount2;
        private Telerik.WinControls.UI.RadComboBox cboAccountTo;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel lblSaldo;
        private Telerik.WinControls.UI.RadLabel lblSaldo2;
        /// <summary>
        /// Supplies the header row, the account list and the final update call.
        /// </summary>
        private readonly AccountTransactionBusiness mAccountTransactionBusiness;
        private readonly int mBeneficiaryId;
        private readonly BusinessManager mBusinessManager;
        /// <summary>
        /// Its Data rows are the transfer entries; btnSave_Click indexes 0 and 1, so at least two
        /// rows are needed.
        /// </summary>
        private readonly TransferTransactionBusiness mTransferTransactionBusiness;
        private readonly int mYear;
        /// <summary>
        /// One list backs both combos, and GetSelectedRow maps each combo's selection back to an
        /// account id through it.
        /// </summary>
        private DataRowCollection mAccountRows;
        private DataRow[] mAccountTransactionRows;
        /// <summary>
        /// Replaced by the id returned from a successful save.
        /// </summary>
        private int mTransactionId;
        /// <summary>
        /// Set only in BindForm, so it stays null if the form is never loaded.
        /// </summary>
        private DataRow mTransactionRow;

        #endregion Fields 

        #region Constructors (1) 

        public TransferForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pYear, int pTransactionId)
        {
            InitializeComponent();
            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
            mTransactionId = pTransactionId;
            mBusinessManager = pBusinessManager;
            // Both business objects are fetched here, but no rows are read from them until Load.
            mTransferTransactionBusiness = mBusinessManager.GetAccountTransfer(mBeneficiaryId, mYear, mTransactionId);
            mAccountTransactionBusiness = mBusinessManager.GetAccountTransaction(mBeneficiaryId, mYear, 0, mTransactionId);
        }

        #endregion Constructors 

        #region Methods (8) 

        // Protected methods (1) 

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        // Private methods (7) 

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferForm));
            desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            panel1 = new System.Windows.Forms.Panel();
            btnAbort = new Telerik.WinControls.UI.RadButton();
            btnSave = new Telerik.WinControls.UI.RadButton();
            pnlTransaction1 = new System.Windows.Forms.Panel();
            txtName = new Telerik.WinControls.UI.RadTextBox();
            txtVerificationNo = new Telerik.WinControls.UI.RadTextBox();
            dayDateTimePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            radLabel2 = new Telerik.WinControls.UI.RadLabel();
            radLabel1 = new Telerik.WinControls.UI.RadLabel();
            lblName = new Telerik.WinControls.UI.RadLabel();
            txtNote = new Telerik.WinControls.UI.RadTextBox();
            pnlTransaction2 = new System.Windows.Forms.Panel();
            lblSaldo = new Telerik.WinControls.UI.RadLabel();
            txtAmount = new Telerik.WinControls.UI.RadTextBox();
            cboAccountFrom = new Telerik.WinControls.UI.RadComboBox();
            radLabel4 = new Telerik.WinControls.UI.RadLabel();
            radLabel3 = new Telerik.WinControls.UI.RadLabel();
            pnlTransaction3 = new System.Windows.Forms.Panel();
            lblSaldo2 = new Telerik.WinControls.UI.RadLabel();
            radLabel5 = new Telerik.WinControls.UI.RadLabel();
            txtAmount2 = new Telerik.WinControls.UI.RadTextBox();
            cboAccountTo = new Telerik.WinControls.UI.RadComboBox();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(btnAbort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnSave)).BeginInit();
            pnlTransaction1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtVerificationNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dayDateTimePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtNote)).BeginInit();
            pnlTransaction2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(lblSaldo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cboAccountFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel3)).BeginInit();
            pnlTransaction3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(lblSaldo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtAmount2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cboAccountTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(btnAbort);
            panel1.Controls.Add(btnSave);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 311);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(367, 40);
            panel1.TabIndex = 3;
            // 
            // btnAbort
            // 
            btnAbort.AutoSize = true;
            btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnAbort.Dock = System.Windows.Forms.DockStyle.Left;
            btnAbort.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAbort.Location = new System.Drawing.Point(100, 0);
            btnAbort.MinimumSize = new System.Drawing.Size(100, 0);
            btnAbort.Name = "btnAbort";
            btnAbort.RootElement.MinSize = new System.Drawing.Size(100, 0);
            btnAbort.Size = new System.Drawing.Size(100, 28);
            btnAbort.TabIndex = 1;
            btnAbort.Text = "Avbryt";
            btnAbort.ThemeName = "Desert";
            // 
            // btnSave
            // 
            btnSave.AutoSize = true;
            btnSave.Dock = System.Windows.Forms.DockStyle.Left;
            btnSave.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSave.Location = new System.Drawing.Point(0, 0);
            btnSave.MinimumSize = new System.Drawing.Size(100, 0);
            btnSave.Name = "btnSave";
            btnSave.RootElement.MinSize = new System.Drawing.Size(100, 0);
            btnSave.Size = new System.Drawing.Size(100, 28);
            btnSave.TabIndex = 0;
            btnSave.Text = "Spara";
            btnSave.ThemeName = "Desert";
            btnSave.Click += new System.EventHandler(btnSave_Click);
            // 
            // pnlTransaction1
            // 
            pnlTransaction1.Controls.Add(txtName);
            pnlTransaction1.Controls.Add(txtVerificationNo);
            pnlTransaction1.Controls.Add(dayDateTimePicker);
            pnlTransaction1.Controls.Add(radLabel2);
            pnlTransaction1.Controls.Add(radLabel1);
            pnlTransaction1.Controls.Add(lblName);
            pnlTransaction1.Controls.Add(txtNote);
            pnlTransaction1.Dock = System.Windows.Forms.DockStyle.Top;
            pnlTransaction1.Location = new System.Drawing.Point(0, 0);
            pnlTransaction1.Name = "pnlTransaction1";
            pnlTransaction1.Size = new System.Drawing.Size(367, 133);
            pnlTransaction1.TabIndex = 4;
            // 
            // txtName
            // 
            txtName.Location = new System.Drawing.Point(191, 93);
            txtName.MaxLength = 30;
            txtName.Name = "txtName";
            txtName.Size = new System.Drawing.Size(72, 27);
            txtName.TabIndex = 11;
            txtName.Tag = "name";
            txtName.ThemeName = "Desert";
            txtName.Visible = false;
            // 
            // txtVerificationNo
            // 
            txtVerificationNo.Location = new System.Drawing.Point(100, 100);
            txtVerificationNo.MaxLength = 30;
            txtVerificationNo.Name = "txtVerificationNo";
            txtVerificationNo.Size = new System.Drawing.Size(72, 27);
            txtVerificationNo.TabIndex = 5;
            txtVerificationNo.Tag = "verificationno";
            txtVerificationNo.ThemeName = "Desert";
            txtVerificationNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtVerificationNo_KeyPress);
            // 
            // dayDateTimePicker
            // 
            dayDateTimePicker.AutoSize = true;
            dayDateTimePicker.Culture = new System.Globalization.CultureInfo("sv-SE");
            dayDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            dayDateTimePicker.Location = new System.Drawing.Point(100, 15);
            dayDateTimePicker.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            dayDateTimePicker.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            dayDateTimePicker.Name = "dayDateTimePicker";
            dayDateTimePicker.NullDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            dayDateTimePicker.Size = new System.Drawing.Size(114, 29);
            dayDateTimePicker.TabIndex = 1;
            dayDateTimePicker.Tag = "dayofyear";
            dayDateTimePicker.Text = "radDateTimePicker1";
            dayDateTimePicker.ThemeName = "Desert";
            dayDateTimePicker.Value = new System.DateTime(2009, 10, 7, 21, 42, 39, 372);
            // 
            // radLabel2
            // 
            radLabel2.BackColor = System.Drawing.Color.White;
            radLabel2.Font = new System.Drawing.Font("Calibri", 12F);
            radLabel2.ForeColor = System.Drawing.Color.Black;
            radLabel2.Location = new System.Drawing.Point(3, 109);
            radLabel2.Name = "radLabel2";
            radLabel2.RootElement.ForeColor = System.Drawing.Color.Black;
            radLabel2.Size = new System.Drawing.Size(81, 22);
            radLabel2.TabIndex = 4;
            radLabel2.Text = "Verifikat nr";
            radLabel2.TextWrap = true;
            // 
            // radLabel1
            // 
            radLabel1.BackColor = System.Drawing.Color.White;
            radLabel1.Font = new System.Drawing.Font("Calibri", 12F);
            radLabel1.ForeColor = System.Drawing.Color.Black;
            radLabel1.Location = new System.Drawing.Point(3, 22);
            radLabel1.Name = "radLabel1";
            radLabel1.RootElement.ForeColor = System.Drawing.Color.Black;
            radLabel1.Size = new System.Drawing.Size(51, 22);
            radLabel1.TabIndex = 0;
            radLabel1.Text = "Datum";
            radLabel1.TextWrap = true;
            // 
            // lblName
            // 
            lblName.BackColor = System.Drawing.Color.White;
            lblName.Font = new System.Drawing.Font("Calibri", 12F);
            lblName.ForeColor = System.Drawing.Color.Black;
            lblName.Location = new System.Drawing.Point(3, 65);
            lblName.Name = "lblName";
            lblName.RootElement.ForeColor = System.Drawing.Color.Black;
            lblName.Size = new System.Drawing.Size(65, 22);
            lblName.TabIndex = 2;
            lblName.Tag = "note";
            lblName.Text = "Notering";
            lblName.TextWrap = true;
            // 
            // txtNote
            // 
            txtNote.Location = new System.Drawing.Point(100, 60);
            txtNote.MaxLength = 30;
            txtNote.Name = "txtNote";
            txtNote.Size = new System.Drawing.Size(245, 27);
            txtNote.TabIndex = 3;
            txtNote.Tag = "name";
            txtNote.ThemeName = "Desert";
            // 
            // pnlTransaction2
            // 
            pnlTransaction2.Controls.Add(lblSaldo);
            pnlTransaction2.Controls.Add(txtAmount);
            pnlTransaction2.Controls.Add(cboAccountFrom);
            pnlTransaction2.Controls.Add(radLabel4);
            pnlTransaction2.Controls.Add(radLabel3);
            pnlTransaction2.Dock = System.Windows.Forms.DockStyle.Top;
            pnlTransaction2.Location = new System.Drawing.Point(0, 133);
            pnlTransaction2.Name = "pnlTransaction2";
            pnlTransaction2.Size = new System.Drawing.Size(367, 105);
            pnlTransaction2.TabIndex = 5;
            // 
            // lblSaldo
            // 
            lblSaldo.AutoSize = false;
            lblSaldo.BackColor = System.Drawing.Color.White;
            lblSaldo.Font = new System.Drawing.Font("Calibri", 12F);
            lblSaldo.ForeColor = System.Drawing.Color.FromArgb(123, 122, 103);
            lblSaldo.Location = new System.Drawing.Point(100, 38);
            lblSaldo.Name = "lblSaldo";
            lblSaldo.RootElement.ForeColor = System.Drawing.Color.FromArgb(123, 122, 103);
            lblSaldo.RootElement.StretchHorizontally = true;
            lblSaldo.RootElement.StretchVertically = true;
            lblSaldo.Size = new System.Drawing.Size(245, 22);
            lblSaldo.TabIndex = 5;
            lblSaldo.TextWrap = true;
            // 
            // txtAmount
            // 
            txtAmount.Location = new System.Drawing.Point(100, 66);
            txtAmount.MaxLength = 30;
            txtAmount.Name = "txtAmount";
            txtAmount.Size = new System.Drawing.Size(130, 27);
            txtAmount.TabIndex = 3;
            txtAmount.Tag = "amount";
            txtAmount.ThemeName = "Desert";
            txtAmount.Leave += new System.EventHandler(txtAmount_Leave);
            txtAmount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtAmount_KeyPress);
            // 
            // cboAccountFrom
            // 
            cboAccountFrom.ForeColor = System.Drawing.SystemColors.ControlText;
            cboAccountFrom.FormatString = "{0}";
            cboAccountFrom.Location = new System.Drawing.Point(100, 6);
            cboAccountFrom.Name = "cboAccountFrom";
            cboAccountFrom.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            cboAccountFrom.Size = new System.Drawing.Size(245, 27);
            cboAccountFrom.TabIndex = 1;
            cboAccountFrom.Tag = "name";
            cboAccountFrom.ThemeName = "Desert";
            cboAccountFrom.SelectedIndexChanged += new System.EventHandler(cboAccountFrom_SelectedIndexChanged);
            // 
            // radLabel4
            // 
            radLabel4.BackColor = System.Drawing.Color.White;
            radLabel4.Font = new System.Drawing.Font("Calibri", 12F);
            radLabel4.ForeColor = System.Drawing.Color.Black;
            radLabel4.Location = new System.Drawing.Point(3, 18);
            radLabel4.Name = "radLabel4";
            radLabel4.RootElement.ForeColor = System.Drawing.Color.Black;
            radLabel4.Size = new System.Drawing.Size(78, 22);
            radLabel4.TabIndex = 0;
            radLabel4.Text = "Från konto";
            radLabel4.TextWrap = true;
            // 
            // radLabel3
            // 
            radLabel3.BackColor = System.Drawing.Color.White;
            radLabel3.Font = new System.Drawing.Font("Calibri", 12F);
            radLabel3.ForeColor = System.Drawing.Color.Black;
            radLabel3.Location = new System.Drawing.Point(3, 71);
            radLabel3.Name = "radLabel3";
            radLabel3.RootElement.ForeColor = System.Drawing.Color.Black;
            radLabel3.Size = new System.Drawing.Size(53, 22);
            radLabel3.TabIndex = 2;
            radLabel3.Text = "Belopp";
            radLabel3.TextWrap = true;
            // 
            // pnlTransaction3
            // 
            pnlTransaction3.Controls.Add(lblSaldo2);
            pnlTransaction3.Controls.Add(radLabel5);
            pnlTransaction3.Controls.Add(txtAmount2);
            pnlTransaction3.Controls.Add(cboAccountTo);
            pnlTransaction3.Dock = System.Windows.Forms.DockStyle.Top;
            pnlTransaction3.Location = new System.Drawing.Point(0, 238);
            pnlTransaction3.Name = "pnlTransaction3";
            pnlTransaction3.Size = new System.Drawing.Size(367, 67);
            pnlTransaction3.TabIndex = 6;
            // 
            // lblSaldo2
            // 
            lblSaldo2.AutoSize = false;
            lblSaldo2.BackColor = System.Drawing.Color.White;
            lblSaldo2.Font = new System.Drawing.Font("Calibri", 12F);
            lblSaldo2.ForeColor = System.Drawing.Color.FromArgb(123, 122, 103);
            lblSaldo2.Location = new System.Drawing.Point(94, 39);
            lblSaldo2.Name = "lblSaldo2";
            lblSaldo2.RootElement.ForeColor = System.Drawing.Color.FromArgb(123, 122, 103);
            lblSaldo2.RootElement.StretchHorizontally = true;
            lblSaldo2.RootElement.StretchVertically = true;
            lblSaldo2.Size = new System.Drawing.Size(245, 22);
            lblSaldo2.TabIndex = 12;
            lblSaldo2.TextWrap = true;
            // 
            // radLabel5
            // 
            radLabel5.BackColor = System.Drawing.Color.White;
            radLabel5.Font = new System.Drawing.Font("Calibri", 12F);
            radLabel5.ForeColor = System.Drawing.Color.Black;
            radLabel5.Location = new System.Drawing.Point(3, 11);
            radLabel5.Name = "radLabel5";
            radLabel5.RootElement.ForeColor = System.Drawing.Color.Black;
            radLabel5.Size = new System.Drawing.Size(68, 22);
            radLabel5.TabIndex = 0;
            radLabel5.Text = "Till konto";
            radLabel5.TextWrap = true;
            // 
            // txtAmount2
            // 
            txtAmount2.Location = new System.Drawing.Point(12, 6);
            txtAmount2.MaxLength = 30;
            txtAmount2.Name = "txtAmount2";
            txtAmount2.Size = new System.Drawing.Size(25, 27);
            txtAmount2.TabIndex = 11;
            txtAmount2.Tag = "amount";
            txtAmount2.Visible = false;
            // 
            // cboAccountTo
            // 
            cboAccountTo.ForeColor = System.Drawing.SystemColors.ControlText;
            cboAccountTo.FormatString = "{0}";
            cboAccountTo.Location = new System.Drawing.Point(100, 6);
            cboAccountTo.Name = "cboAccountTo";
            cboAccountTo.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            cboAccountTo.Size = new System.Drawing.Size(245, 27);
            cboAccountTo.TabIndex = 1;
            cboAccountTo.Tag = "name";
            cboAccountTo.ThemeName = "Desert";
            cboAccountTo.SelectedIndexChanged += new System.EventHandler(cboAccountTo_SelectedIndexChanged);
            // 
            // TransferForm
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(367, 351);
            Controls.Add(pnlTransaction3);
            Controls.Add(pnlTransaction2);
            Controls.Add(pnlTransaction1);
            Controls.Add(panel1);
            Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Margin = new System.Windows.Forms.Padding(4);
            Name = "TransferForm";
            RootElement.ApplyShapeToControl = true;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Överföringar mellan konton";
            ThemeName = "Desert";
            Load += new System.EventHandler(TransferForm_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(btnAbort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnSave)).EndInit();
            pnlTransaction1.ResumeLayout(false);
            pnlTransaction1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtVerificationNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dayDateTimePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtNote)).EndInit();
            pnlTransaction2.ResumeLayout(false);
            pnlTransaction2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(lblSaldo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cboAccountFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel3)).EndInit();
            pnlTransaction3.ResumeLayout(false);
            pnlTransaction3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(lblSaldo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtAmount2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cboAccountTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);
        }

        private void BindForm()
        {
            try
            {
                mTransactionRow = mAccountTransactionBusiness.Transaction;
                mAccountTransactionRows = mTransferTransactionBusiness.Data;

                // format group
                UserUtility.FillControls(pnlTransaction1.Controls, mTransactionRow, mYear, 1);

                // fill accountid combo
                mAccountRows = mAccountTransactionBusiness.Accounts;
                // With no accounts, both combos show only a placeholder item; its text is the same
                // in both, so btnSave_Click stops at its same-account check.
                if (mAccountRows.Count == 0)
                {
                    mAccountRows = mAccountTransactionBusiness.Accounts;
                    var item = new Telerik.WinControls.UI.RadComboBoxItem {Text = @"[Inget konto skapat]"};
                    cboAccountFrom.Items.Add(item);
                    cboAccountFrom.SelectedIndex = 0;
                    cboAccountTo.Items.Add(item);
                    cboAccountTo.SelectedIndex = 0;
                }
                else
                {
                    // Both combos receive the full account list and the first row's name.
                    UserUtility.FillComboBox(cboAccountFrom, true, mAccountRows, mAccountRows[0]["name"].ToString());
                    UserUtility.FillComboBox(cboAccountTo, true, mAccountRows, mAccountRows[0]["name"].ToString());
                }
            }
            catch (Exception ex)
            {
                // A failure while loading shows the error and closes the dialog before the user
                // can edit anything.
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Kunde inte hämta data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                Close();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Compares the shown texts rather than ids, so two different accounts with the same
            // name are also refused.
            if (cboAccountFrom.Text == cboAccountTo.Text)
            {
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("<html>Du har angivit samma frånkonto som tillkonto.<br />Vänligen ändra!</html>",
                    SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                return;
            }
            // The note is required; an empty note stops the save before any row is touched.
            if (txtNote.Text.Length == 0)
            {
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Du måste ange en notering för överföringen", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                return;
            }
            try
            {
                // The later checks treat an id of 0 as no account chosen.
                Int32 accountIdFrom = UserUtility.GetSelectedRow(cboAccountFrom, mAccountRows, 0);
                Int32 accountIdTo = UserUtility.GetSelectedRow(cboAccountTo, mAccountRows, 0);

                // Must come before ReadControls on pnlTransaction1, or the hidden field would
                // carry an old value into the header row.
                txtName.Text = cboAccountTo.Text;
                // Each row is edited between BeginEdit and EndEdit so that the catch block can
                // call CancelEdit on all three rows.
                mTransactionRow.BeginEdit();
                UserUtility.ReadControls(pnlTransaction1.Controls, mTransactionRow, mYear, -1);
                // The transaction and both entries are given the same transfer type.
                mTransactionRow["transactiontype"] = TransactionType.Transfer;
                mTransactionRow.EndEdit();

                // Entry 0 is the from side: it takes the amount typed by the user and the
                // from-account.
                mAccountTransactionRows[0].BeginEdit();
                UserUtility.ReadControls(pnlTransaction2.Controls, mAccountTransactionRows[0], mYear, -1);
                mAccountTransactionRows[0]["accountid"] = accountIdFrom;
                mAccountTransactionRows[0]["transactiontype"] = TransactionType.Transfer;
                mAccountTransactionRows[0].EndEdit();

                mAccountTransactionRows[1].BeginEdit();
                UserUtility.ReadControls(pnlTransaction3.Controls, mAccountTransactionRows[1], mYear, -1);
                mAccountTransactionRows[1]["accountid"] = accountIdTo;
                mAccountTransactionRows[1]["transactiontype"] = TransactionType.Transfer;
                // The to-entry's amount is made non-negative as a whole number, so -12500 becomes
                // 12500.
                mAccountTransactionRows[1]["amount"] = Math.Abs(Convert.ToInt64(mAccountTransactionRows[1]["amount"]));
                mAccountTransactionRows[1].EndEdit();

                // These checks run after the rows are filled; the thrown message reaches the catch
                // below and is shown with the save-failure prefix.
                if (accountIdFrom == 0)
                {
                    throw new Exception("Inget frånkonto har angivits.\r\n\r\nVar god välj ett frånkonto.");
                }
                if (accountIdTo == 0)
                {
                    throw new Exception("Inget tillkonto har angivits.\r\n\r\nVar god välj ett tillkonto.");
                }

                // The entries and the header are saved in one call, and the returned id replaces
                // mTransactionId.
                mTransactionId = mAccountTransactionBusiness.UpdateAccountTransactionsAndTransaction(mAccountTransactionRows, mTransactionRow);
            }
            catch (Exception ex)
            {
                // On any failure the three rows get CancelEdit, the error is shown, and the dialog
                // stays open.
                mTransactionRow.CancelEdit();
                mAccountTransactionRows[0].CancelEdit();
                mAccountTransactionRows[1].CancelEdit();
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                return;
            }
            // Reached only after a successful update; the caller sees OK, while btnAbort returns
            // Cancel through its DialogResult.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void TransferForm_Load(object sender, EventArgs e)
        {
            BindForm();
        }

        /// <summary>
        /// Runs when focus leaves the amount box, keeping the hidden to-side amount the same as the
        /// typed one.
        /// </summary>
        private void txtAmount_Leave(object sender, EventArgs e)
        {
            txtAmount2.Text = txtAmount.Text;
        }

        private void txtVerificationNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true drops the key, so any character for which IsNumeric returns
            // true is not entered.
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        private void txtAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same pattern: keys for which IsValidCurrencyFormat returns true are discarded.
            e.Handled = ValidationUtility.IsValidCurrencyFormat(e.KeyChar);
        }

        #endregion Methods 

        private void cboAccountFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            Int32 accountId = UserUtility.GetSelectedRow(cboAccountFrom, mAccountRows, 0);

            var account = mBusinessManager.GetMonetaryAccount(mBeneficiaryId, mYear, accountId);
            // Balances are read as whole numbers and divided by 100, e.g. 12345 becomes 123.45,
            // which {0:C} then formats in the current culture's currency.
            decimal saldo = (decimal)account.AccountEndingBalance(accountId) / 100;
            lblSaldo.Text = "Saldo: " + String.Format("{0:C}", saldo);
        }

        private void cboAccountTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            Int32 accountId = UserUtility.GetSelectedRow(cboAccountTo, mAccountRows, 0);

            var account = mBusinessManager.GetMonetaryAccount(mBeneficiaryId, mYear, accountId);
            // Same conversion for the to-account, shown in its own label.
            decimal saldo = (decimal)account.AccountEndingBalance(accountId) / 100;
            lblSaldo2.Text = "Saldo: " + String.Format("{0:C}", saldo);
        }
    }
}
