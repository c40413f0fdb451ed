/*
 * Records a change in an asset's value as two linked rows: a transaction row and an account
 * transaction row. Both rows come from the AccountTransactionBusiness fetched in the constructor.
 * On Load, BindForm copies each row into the controls of its own panel, loads the asset list into
 * the combo box and caches the setting business, so Save depends on Load having run first.
 * btnSave_Click reads the controls back, names the transaction by the sign of the amount, marks
 * both rows as value changes and stores them in one call. The id returned by that call replaces
 * TransactionId, which stays readable along with AccountId after the dialog closes.
 */
namespace Raltalin.UI
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Business;
    using Utilities;

    /// <summary>
    /// Holds the ids passed to the constructor and the two DataRows that BindForm fills the
    /// controls from and btnSave_Click writes back.
    /// </summary>
    public class AssetEquityForm : Telerik.WinControls.UI.RadForm
    {
        #region Attributes

        /// <summary>
        /// The account that the saved account transaction row is tied to; AccountId exposes the
        /// same value.
        /// </summary>
        private readonly int mAccountId;

        /// <summary>
        /// Created in the constructor for the given transaction id. Its Transaction and Data rows
        /// are the ones the form edits, and its UpdateAccountTransactionAndTransaction call stores
        /// both rows.
        /// </summary>
        private readonly AccountTransactionBusiness mAccountTransactionBusiness;

        /// <summary>
        /// Beneficiary Id
        /// </summary>
        private readonly int mBeneficiaryId;

        /// <summary>
        /// Business Manager
        /// </summary>
        private readonly BusinessManager mBusinessManager;
        
        /// <summary>
        /// Year
        /// </summary>
        private readonly int mYear;

        /// <summary>
        /// Account Transaction Row
        /// </summary>
        private DataRow mAccountTransactionRow;

        /// <summary>
        /// Asset Row
        /// </summary>
        private DataRow mAssetRow;

        /// <summary>
        /// Assets Business
        /// </summary>
        private AccountsBusiness mAssetsBusiness;

        /// <summary>
        /// Old amount
        /// </summary>
        private long mOldAmount;

        /// <summary>
        /// Setting business
        /// </summary>
        private SettingBusiness mSettingBusiness;

        /// <summary>
        /// Transaction Row
        /// </summary>
        private DataRow mTransactionRow;

        #endregion

        /// <summary>
        /// Binds the form
        /// </summary>
        private void BindForm()
        {
            try
            {
                // Fetched once and kept, because btnSave_Click reads the equity name settings from
                // it, so Load must have run before Save.
                if (mSettingBusiness == null)
                {
                    mSettingBusiness = mBusinessManager.GetSettingBusiness();
                }
              
                // These rows are edited in place, and the same objects are passed back to the
                // business on save.
                mTransactionRow = mAccountTransactionBusiness.Transaction;
                mAccountTransactionRow = mAccountTransactionBusiness.Data;

                // Each panel is filled from its own row, so moving a control to the other panel
                // changes which row it maps to. Tag strings such as "name" on cboAssets and
                // txtName pair the controls with row columns.
                UserUtility.FillControls(transactionPanel.Controls, mTransactionRow, mYear, 1);
                UserUtility.FillControls(accountTransactionPanel.Controls, mAccountTransactionRow, mYear, 1);
                
                if (mAssetsBusiness == null)
                {
                    // Loaded for this beneficiary and year only on the first bind, and reused
                    // after that.
                    mAssetsBusiness = mBusinessManager.GetAssetAccounts(mBeneficiaryId, mYear);
                }

                // The transaction's current name value is passed as the last argument; a DBNull
                // name becomes an empty string through ToString.
                UserUtility.FillComboBox(cboAssets, true, mAssetsBusiness.GetAssetsAccounts, mTransactionRow["name"].ToString());
            }
            catch (Exception ex)
            {
                // Any failure while loading leaves nothing to edit, so the error is shown and the
                // form closes from within Load. SetThemeName is called before every message box so
                // the box uses the Desert theme.
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Kunde inte hämta data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                Close();
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the AssetEquityForm class
        /// </summary>
        /// <param name="pBusinessManager">Business Manager</param>
        /// <param name="pBeneficiaryId">Beneficiary Id</param>
        /// <param name="pYear">Year</param>
        /// <param name="pTransactionId">Transaction Id</param>
        /// <param name="pAccountId">Account Id</param>
        public AssetEquityForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pYear, int pTransactionId, int pAccountId)
        {
            InitializeComponent();

            mBeneficiaryId = pBeneficiaryId;
            mYear = pYear;
            TransactionId = pTransactionId;
            mAccountId = pAccountId;
            AccountId = pAccountId;
            mBusinessManager = pBusinessManager;
            // Fetched here rather than in Load so that BindForm can read the rows straight away.
            mAccountTransactionBusiness = pBusinessManager.GetAccountTransaction(mBeneficiaryId, mYear, 0, TransactionId);
        }

        #region Properties

        /// <summary>
        /// Gets the Transaction Id
        /// </summary>
        public int TransactionId { get; private set; }

        /// <summary>
        /// Gets the Account Id
        /// </summary>
        public int AccountId { get; private set; }

        #endregion
        #region Events

        /// <summary>
        /// Handles Load event of the form
        /// </summary>
        /// <param name="sender">The sender which raised the event</param>
        /// <param name="e">A EventArgs that contains the event data</param>
        private void AssetEquityForm_Load(object sender, EventArgs e)
        {
            // Fills every control before the form is shown.
            BindForm();
            Left = Left + 145;
        }
        
        /// <summary>
        /// Handles click event of the btnSave button
        /// </summary>
        /// <param name="sender">The sender which raised the event</param>
        /// <param name="e">A EventArgs that contains the event data</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                #region Setup Transaction

                mTransactionRow.BeginEdit();

                // The panel is read first and the name, note and type are set afterwards, so these
                // explicit values win over whatever the read put in those columns.
                UserUtility.ReadControls(transactionPanel.Controls, mTransactionRow, mYear, 1);

                // Only a leading minus picks the down name. For example, "-500" gives the
                // equitydownname setting, while "500" or " -500" give equityupname.
                if (txtAmount.Text.StartsWith("-"))
                {
                    mTransactionRow["name"] = mSettingBusiness.GetSettingByName("equitydownname").SettingValue;
                }
                else
                {
                    mTransactionRow["name"] = mSettingBusiness.GetSettingByName("equityupname").SettingValue;
                }

                mTransactionRow["note"] = cboAssets.SelectedText;
                // The transaction and the account transaction are both written with the value-change
                // type; keep the two values the same.
                mTransactionRow["transactiontype"] = TransactionType.ValueChange;
                mTransactionRow.EndEdit();
                #endregion

                #region Setup Account Transaction

                mAccountTransactionRow.BeginEdit();
                UserUtility.ReadControls(accountTransactionPanel.Controls, mAccountTransactionRow, mYear);
                // The account id comes from the constructor, not from any control.
                mAccountTransactionRow["accountid"] = mAccountId;
                mAccountTransactionRow["transactiontype"] = TransactionType.ValueChange;
                mAccountTransactionRow.EndEdit();
                
                #endregion

                // Both rows are stored in one call. The returned id replaces the one given to the
                // constructor, so after an OK result TransactionId holds the stored transaction's
                // id.
                TransactionId = mAccountTransactionBusiness.UpdateAccountTransactionAndTransaction(mAccountTransactionRow, mTransactionRow);

                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                // Shown only after a successful store. This method does not change the asset's own
                // ending balance, and the message asks the user to set it by hand.
                Telerik.WinControls.RadMessageBox.Show("VIKTIGT!\r\n\r\nDu måste manuellt  ange tillgångens utgående saldo  ", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                
                // Set before Close so that a ShowDialog caller sees OK; the Cancel result comes
                // from btnAbort's DialogResult instead.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // On failure the form stays open with the user's input still in it, so the save
                // can be tried again.
                mTransactionRow.CancelEdit();
                mAccountTransactionRow.CancelEdit();

                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// Tries to update the asset with a new ending balance
        /// </summary>
        /// <param name="pIsInEditMode">Boolean to determine if the account transaction is in edit mode, which means that the user wants to update the item</param>
        private void UpdateAsset(bool pIsInEditMode)
        {
            try
            {
                long lStartingBalance = 0;
                long lEndingBalance = 0;

                #region Setup account row

                AccountBusiness lAssetBusiness = mBusinessManager.GetAssetAccount(mBeneficiaryId, mYear, mAccountId);
                mAssetRow = lAssetBusiness.Data;

                lStartingBalance = Convert.ToInt64(mAssetRow["startingbalance"]);
                lEndingBalance = Convert.ToInt64(mAssetRow["endingbalance"]);
                
                if (pIsInEditMode)
                {
                    mOldAmount = lEndingBalance;
                    lEndingBalance += mOldAmount;
                }

                #endregion

                long lValue = Convert.ToInt64(txtAmount.Text);

                if (ValidationUtility.IsNegative(lValue))
                {
                    lValue = Math.Abs(lValue);
                }

                if (lEndingBalance <= 0)
                {
                    lEndingBalance = lStartingBalance - lValue;
                }
                else
                {
                    lEndingBalance -= lValue;
                }

                mAssetRow.BeginEdit();
                mAssetRow["endingbalance"] = lEndingBalance;
                mAssetRow.EndEdit();

                lAssetBusiness.UpdateAccount(mAssetRow);
            }
            catch (Exception ex)
            {
                if (mAssetRow != null)
                {
                    mAssetRow.CancelEdit();
                }

                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show("Kunde inte uppdatera utgående saldo: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// Handles SelectedIndexChanged event of the cboAssets control
        /// </summary>
        /// <param name="sender">The sender which raised the event</param>
        /// <param name="e">A EventArgs that contains the event data</param>
        private void cboAssets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the hidden txtName in step with the text of the chosen asset.
            txtName.Text = cboAssets.Text;
        }
        
        #region Validation

        /// <summary>
        /// Handles KeyPress event of the txtVerificationNo control
        /// </summary>
        /// <param name="sender">The sender which raised the event</param>
        /// <param name="e">A KeyPressEventArgs that contains the event data</param>
        private void txtVerificationNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true makes the text box drop the key, so a character is rejected
            // whenever ValidationUtility.IsNumeric returns true for it.
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        /// <summary>
        /// Handles KeyPress event of the txtAmount control
        /// </summary>
        /// <param name="sender">The sender which raised the event</param>
        /// <param name="e">A KeyPressEventArgs that contains the event data</param>
        private void txtAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            // As above, a character is dropped whenever ValidationUtility.IsValidCurrencyFormat
            // returns true for it.
            e.Handled = ValidationUtility.IsValidCurrencyFormat(e.KeyChar);
        }

        #endregion

        #endregion

        #region Designer

        private IContainer components;
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private Panel panel1;
        private Telerik.WinControls.UI.RadButton btnAbort;
        private Telerik.WinControls.UI.RadButton btnSave;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadComboBox cboAssets;
        /// <summary>
        /// Controls inside this panel are filled from and read into the transaction row.
        /// </summary>
        private Panel transactionPanel;
        /// <summary>
        /// Hidden from the user; it carries the same "name" tag as cboAssets and mirrors its text.
        /// </summary>
        private Telerik.WinControls.UI.RadTextBox txtName;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadTextBox txtVerificationNo;
        private Telerik.WinControls.UI.RadDateTimePicker dayDateTimePicker;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        /// <summary>
        /// Controls inside this panel are filled from and read into the account transaction row.
        /// </summary>
        private Panel accountTransactionPanel;
        /// <summary>
        /// A leading minus sign in this box decides which equity name the transaction gets on save.
        /// </summary>
        private Telerik.WinControls.UI.RadTextBox txtAmount;
        private Telerik.WinControls.UI.RadLabel radLabel6;

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls of the form
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AssetEquityForm));
            desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            panel1 = new Panel();
            btnAbort = new Telerik.WinControls.UI.RadButton();
            btnSave = new Telerik.WinControls.UI.RadButton();
            radLabel2 = new Telerik.WinControls.UI.RadLabel();
            cboAssets = new Telerik.WinControls.UI.RadComboBox();
            transactionPanel = new Panel();
            txtName = new Telerik.WinControls.UI.RadTextBox();
            radLabel3 = new Telerik.WinControls.UI.RadLabel();
            txtVerificationNo = new Telerik.WinControls.UI.RadTextBox();
            dayDateTimePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            radLabel1 = new Telerik.WinControls.UI.RadLabel();
            radLabel4 = new Telerik.WinControls.UI.RadLabel();
            accountTransactionPanel = new Panel();
            txtAmount = new Telerik.WinControls.UI.RadTextBox();
            radLabel6 = new Telerik.WinControls.UI.RadLabel();
            panel1.SuspendLayout();
            ((ISupportInitialize)btnAbort).BeginInit();
            ((ISupportInitialize)btnSave).BeginInit();
            ((ISupportInitialize)radLabel2).BeginInit();
            ((ISupportInitialize)cboAssets).BeginInit();
            transactionPanel.SuspendLayout();
            ((ISupportInitialize)txtName).BeginInit();
            ((ISupportInitialize)radLabel3).BeginInit();
            ((ISupportInitialize)txtVerificationNo).BeginInit();
            ((ISupportInitialize)dayDateTimePicker).BeginInit();
            ((ISupportInitialize)radLabel1).BeginInit();
            ((ISupportInitialize)radLabel4).BeginInit();
            accountTransactionPanel.SuspendLayout();
            ((ISupportInitialize)txtAmount).BeginInit();
            ((ISupportInitialize)radLabel6).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();

            // panel1
            panel1.Controls.Add(btnAbort);
            panel1.Controls.Add(btnSave);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 183);
            panel1.Name = "panel1";
            panel1.Size = new Size(328, 40);
            panel1.TabIndex = 6;

            // btnAbort
            btnAbort.AutoSize = true;
            btnAbort.DialogResult = DialogResult.Cancel;
            btnAbort.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnAbort.Location = new Point(107, 3);
            btnAbort.MinimumSize = new Size(100, 0);
            btnAbort.Name = "btnAbort";
            btnAbort.RootElement.MinSize = new Size(100, 0);
            btnAbort.Size = new Size(100, 28);
            btnAbort.TabIndex = 1;
            btnAbort.Text = "Avbryt";
            btnAbort.ThemeName = "Desert";

            // btnSave
            btnSave.AutoSize = true;
            btnSave.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnSave.Location = new Point(3, 3);
            btnSave.MinimumSize = new Size(100, 0);
            btnSave.Name = "btnSave";
            btnSave.RootElement.MinSize = new Size(100, 0);
            btnSave.Size = new Size(100, 28);
            btnSave.TabIndex = 0;
            btnSave.Text = "Spara";
            btnSave.ThemeName = "Desert";
            btnSave.Click += btnSave_Click;

            // radLabel2
            radLabel2.BackColor = Color.White;
            radLabel2.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            radLabel2.ForeColor = Color.Black;
            radLabel2.Location = new Point(37, 37);
            radLabel2.Name = "radLabel2";
            radLabel2.RootElement.ForeColor = Color.Black;
            radLabel2.Size = new Size(278, 16);
            radLabel2.TabIndex = 19;
            radLabel2.Text = "(ange ett minustecken (-) i beloppet för värdeminskning)";
            radLabel2.TextWrap = true;
            radLabel2.ThemeName = "Desert";
            ((Telerik.WinControls.UI.RadLabelElement)radLabel2.GetChildAt(0)).Text = "(ange ett minustecken (-) i beloppet för värdeminskning)";
            ((Telerik.WinControls.Primitives.TextPrimitive)radLabel2.GetChildAt(0).GetChildAt(2).GetChildAt(1)).TextWrap = true;
            ((Telerik.WinControls.Primitives.TextPrimitive)radLabel2.GetChildAt(0).GetChildAt(2).GetChildAt(1)).ForeColor = Color.FromArgb(0, 0, 0);

            // cboAssets
            cboAssets.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            cboAssets.ForeColor = SystemColors.ControlText;
            cboAssets.FormatString = "{0}";
            cboAssets.Location = new Point(107, 48);
            cboAssets.Name = "cboAssets";
            cboAssets.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            cboAssets.Size = new Size(208, 27);
            cboAssets.TabIndex = 1;
            cboAssets.Tag = "name";
            cboAssets.ThemeName = "Desert";
            cboAssets.SelectedIndexChanged += cboAssets_SelectedIndexChanged;

            // transactionPanel
            transactionPanel.Controls.Add(txtName);
            transactionPanel.Controls.Add(radLabel3);
            transactionPanel.Controls.Add(txtVerificationNo);
            transactionPanel.Controls.Add(dayDateTimePicker);
            transactionPanel.Controls.Add(cboAssets);
            transactionPanel.Controls.Add(radLabel1);
            transactionPanel.Controls.Add(radLabel4);
            transactionPanel.Dock = DockStyle.Top;
            transactionPanel.Location = new Point(0, 0);
            transactionPanel.Name = "transactionPanel";
            transactionPanel.Size = new Size(328, 114);
            transactionPanel.TabIndex = 20;

            // txtName
            txtName.Location = new Point(247, 15);
            txtName.MaxLength = 30;
            txtName.Name = "txtName";
            txtName.Size = new Size(77, 27);
            txtName.TabIndex = 14;
            txtName.Tag = "name";
            txtName.ThemeName = "ControlDefault";
            txtName.Visible = false;

            // radLabel3
            radLabel3.BackColor = Color.White;
            radLabel3.Font = new Font("Calibri", 12F);
            radLabel3.ForeColor = Color.Black;
            radLabel3.Location = new Point(3, 55);
            radLabel3.Name = "radLabel3";
            radLabel3.RootElement.ForeColor = Color.Black;
            radLabel3.Size = new Size(93, 22);
            radLabel3.TabIndex = 12;
            radLabel3.Text = "Värdepapper";
            radLabel3.TextWrap = true;

            // txtVerificationNo
            txtVerificationNo.Location = new Point(107, 83);
            txtVerificationNo.MaxLength = 30;
            txtVerificationNo.Name = "txtVerificationNo";
            txtVerificationNo.Size = new Size(72, 27);
            txtVerificationNo.TabIndex = 2;
            txtVerificationNo.Tag = "verificationno";
            txtVerificationNo.ThemeName = "Desert";
            txtVerificationNo.KeyPress += txtVerificationNo_KeyPress;

            // dayDateTimePicker
            dayDateTimePicker.AutoSize = true;
            dayDateTimePicker.Culture = new System.Globalization.CultureInfo("sv-SE");
            dayDateTimePicker.Format = DateTimePickerFormat.Short;
            dayDateTimePicker.Location = new Point(107, 8);
            dayDateTimePicker.MaxDate = new DateTime(9998, 12, 31, 0, 0, 0, 0);
            dayDateTimePicker.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            dayDateTimePicker.Name = "dayDateTimePicker";
            dayDateTimePicker.NullDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            dayDateTimePicker.Size = new Size(119, 29);
            dayDateTimePicker.TabIndex = 0;
            dayDateTimePicker.Tag = "dayofyear";
            dayDateTimePicker.Text = "radDateTimePicker1";
            dayDateTimePicker.ThemeName = "Desert";
            dayDateTimePicker.Value = new DateTime(2009, 10, 7, 21, 42, 39, 372);

            // radLabel1
            radLabel1.BackColor = Color.White;
            radLabel1.Font = new Font("Calibri", 12F);
            radLabel1.ForeColor = Color.Black;
            radLabel1.Location = new Point(3, 88);
            radLabel1.Name = "radLabel1";
            radLabel1.RootElement.ForeColor = Color.Black;
            radLabel1.Size = new Size(81, 22);
            radLabel1.TabIndex = 7;
            radLabel1.Text = "Verifikat nr";
            radLabel1.TextWrap = true;

            // radLabel4
            radLabel4.BackColor = Color.White;
            radLabel4.Font = new Font("Calibri", 12F);
            radLabel4.ForeColor = Color.Black;
            radLabel4.Location = new Point(3, 15);
            radLabel4.Name = "radLabel4";
            radLabel4.RootElement.ForeColor = Color.Black;
            radLabel4.Size = new Size(51, 22);
            radLabel4.TabIndex = 6;
            radLabel4.Text = "Datum";
            radLabel4.TextWrap = true;

            // accountTransactionPanel
            accountTransactionPanel.Controls.Add(txtAmount);
            accountTransactionPanel.Controls.Add(radLabel6);
            accountTransactionPanel.Controls.Add(radLabel2);
            accountTransactionPanel.Dock = DockStyle.Top;
            accountTransactionPanel.Location = new Point(0, 114);
            accountTransactionPanel.Name = "accountTransactionPanel";
            accountTransactionPanel.Size = new Size(328, 63);
            accountTransactionPanel.TabIndex = 21;

            // txtAmount
            txtAmount.Location = new Point(107, 3);
            txtAmount.MaxLength = 30;
            txtAmount.Name = "txtAmount";
            txtAmount.NullText = "<ange belopp>";
            txtAmount.Size = new Size(119, 27);
            txtAmount.TabIndex = 0;
            txtAmount.Tag = "amount";
            txtAmount.ThemeName = "Desert";
            txtAmount.KeyPress += txtAmount_KeyPress;

            // radLabel6
            radLabel6.BackColor = Color.White;
            radLabel6.Font = new Font("Calibri", 12F);
            radLabel6.ForeColor = Color.Black;
            radLabel6.Location = new Point(3, 11);
            radLabel6.Name = "radLabel6";
            radLabel6.RootElement.ForeColor = Color.Black;
            radLabel6.Size = new Size(79, 22);
            radLabel6.TabIndex = 6;
            radLabel6.Text = "Förändring";
            radLabel6.TextWrap = true;

            // AssetEquityForm
            AcceptButton = btnSave;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = btnAbort;
            ClientSize = new Size(328, 223);
            Controls.Add(accountTransactionPanel);
            Controls.Add(transactionPanel);
            Controls.Add(panel1);
            Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            Name = "AssetEquityForm";
            RootElement.ApplyShapeToControl = true;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Värdeförändring - värdepapper";
            ThemeName = "Desert";
            Load += AssetEquityForm_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)btnAbort).EndInit();
            ((ISupportInitialize)btnSave).EndInit();
            ((ISupportInitialize)radLabel2).EndInit();
            ((ISupportInitialize)cboAssets).EndInit();
            transactionPanel.ResumeLayout(false);
            transactionPanel.PerformLayout();
            ((ISupportInitialize)txtName).EndInit();
            ((ISupportInitialize)radLabel3).EndInit();
            ((ISupportInitialize)txtVerificationNo).EndInit();
            ((ISupportInitialize)dayDateTimePicker).EndInit();
            ((ISupportInitialize)radLabel1).EndInit();
            ((ISupportInitialize)radLabel4).EndInit();
            accountTransactionPanel.ResumeLayout(false);
            accountTransactionPanel.PerformLayout();
            ((ISupportInitialize)txtAmount).EndInit();
            ((ISupportInitialize)radLabel6).EndInit();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
