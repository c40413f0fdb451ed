/*
 * Dialog that collects a customer number and a four-group serial, checks them with LicenseVerifier
 * and stores accepted values as "org" and "sn" under a per-user registry key built from the
 * application name and main version. On load it reads those two values back and fills the fields
 * only if they still verify and have not expired. Once any verified license is found, it disables
 * the demo button. The demo button asks LicenseGenerator for a serial derived from GetTrialId and
 * stores it the same way, with "demo" as the organisation. Every text change recomputes whether
 * the accept button is enabled, and a group reaching five characters moves focus to the next box.
 */
namespace Raltalin.UI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Raltalin.License;
    using Raltalin.Utilities;

    using Telerik.WinControls;
    using Telerik.WinControls.Themes;
    using Telerik.WinControls.UI;

    using Microsoft.Win32;

    /// <summary>
    /// The same three-level registry path is opened in three handlers, so any change to the key
    /// layout must be made in all of them.
    /// </summary>
    public class LicenseForm : RadForm
    {
        #region Fields

        /// <summary>
        ///     Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DesertTheme desertTheme1;
        private RadGroupBox radGroupLicense;
        private RadLabel radLabel33;
        private RadLabel radLabel32;
        private RadLabel radLabel31;
        private Panel panel6;
        private RadButton btnLicenseAccept;
        private RadButton btnDemo;
        private RadLabel radLabel30;
        /// <summary>
        /// The four serial groups. btnLicenseAccept_Click joins them with '-', and LicenseForm_Load
        /// splits the stored value back into them.
        /// </summary>
        private RadTextBox sn1TextBox;
        private RadTextBox sn2TextBox;
        private RadTextBox sn3TextBox;
        private RadTextBox sn4TextBox;
        private RadLabel radLabel29;
        /// <summary>
        /// The customer number, passed as the second argument of VerifySerialNumber and saved,
        /// trimmed, as the "org" value.
        /// </summary>
        private RadTextBox txtCustomerNumber;
        private RadButton btnExit;
        private RadLabel radLabel1;
        private RadLabel radLabel2;
        private RadLabel radLabel3;
        private RadLabel radLabel4;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Chains to the standalone variant, so the form keeps the designer's CenterScreen
        /// position.
        /// </summary>
        public LicenseForm()
            : this(true)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="LicenseForm" /> class.
        /// </summary>
        public LicenseForm(bool isStandalone)
        {
            this.InitializeComponent();

            // Replaces the designer's fixed title with the name and version reported by
            // SettingsTool.
            this.Text = SettingsTool.GetApplicationNameAndVersion();

            // Standalone use keeps CenterScreen. When the form is opened from another window, it
            // centres on its parent instead.
            if (isStandalone)
            {
                return;
            }

            this.StartPosition = FormStartPosition.CenterParent;
            this.btnExit.Text = "Avbryt";
        }

        #endregion

        #region Methods

        /// <summary>
        ///     The btn demo_ click.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void btnDemo_Click(object sender, EventArgs e)
        {
            // The serial is generated for the fixed organisation "demo", the same value that is
            // verified and later stored as "org".
            string hardwareId = LicenseGenerator.GetTrialId();
            string number = LicenseGenerator.GenerateSerialNumber(hardwareId, "demo");

            // Fixed offsets 0, 6, 12 and 18 with length 5 take four groups separated by one
            // character each, so "AAAAA-BBBBB-CCCCC-DDDDD" gives AAAAA, BBBBB, CCCCC and DDDDD. A
            // result shorter than 23 characters throws ArgumentOutOfRangeException. Setting these
            // texts also fires the TextChanged handlers, which move focus and update the accept
            // button.
            this.sn1TextBox.Text = number.Substring(0, 5);
            this.sn2TextBox.Text = number.Substring(6, 5);
            this.sn3TextBox.Text = number.Substring(12, 5);
            this.sn4TextBox.Text = number.Substring(18, 5);

            if (LicenseVerifier.VerifySerialNumber(number, "demo"))
            {
                // Only a strictly positive day count is accepted, so a count of zero takes the
                // expired branch.
                if (LicenseVerifier.GetRemainingTrialDays(number) > 0L)
                {
                    // OpenSubKey must be writable, because CreateSubKey on a read-only key throws.
                    // Each CreateSubKey opens the subkey, or creates it if it is absent.
                    var prodLocation =
                        Registry.CurrentUser.OpenSubKey("Software", true)
                            .CreateSubKey("Raltalin")
                            .CreateSubKey(SettingsTool.GetApplicationName())
                            .CreateSubKey(SettingsTool.GetMainVersion());

                    prodLocation.SetValue("org", "demo".Trim());
                    // The full serial is stored with its separators, so LicenseForm_Load can split
                    // it on '-'.
                    prodLocation.SetValue("sn", number);
                    prodLocation.Close();

                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show(
                        this, 
                        "Licensinformationen har nu lagrats.", 
                        SettingsTool.GetApplicationNameAndVersion(), 
                        MessageBoxButtons.OK, 
                        RadMessageIcon.Info);
                    // The form closes only after a successful store. The other branches leave it
                    // open so another serial can be entered.
                    this.Close();
                }
                else
                {
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show(
                        this, 
                        "Licensinformationen är korrekt men den hör till en prövoperiod\r\n\r\nvilken har gått ut.\r\n\r\nFör att fortsätta använda programmet, var god skriv in information\r\n\r\nom en ny, inköpt licens.", 
                        SettingsTool.GetApplicationNameAndVersion(), 
                        MessageBoxButtons.OK, 
                        RadMessageIcon.Exclamation);
                }
            }
            else
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(
                    this, 
                    "Felaktig licensinformation.\r\n\r\nVar god kontrollera att du skrivit in organisationsnamnet samt serienumret korrekt.", 
                    SettingsTool.GetApplicationNameAndVersion(), 
                    MessageBoxButtons.OK, 
                    RadMessageIcon.Exclamation);
            }
        }

        /// <summary>
        ///     The btn license accept_ click.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void btnLicenseAccept_Click(object sender, EventArgs e)
        {
            string customerNum = this.txtCustomerNumber.Text;
            // Rebuilds the serial in the dash-separated form that LicenseForm_Load splits, e.g.
            // groups AAAAA, BBBBB, CCCCC and DDDDD give "AAAAA-BBBBB-CCCCC-DDDDD".
            string sn = this.sn1TextBox.Text + "-" + this.sn2TextBox.Text + "-" + this.sn3TextBox.Text + "-"
                        + this.sn4TextBox.Text;
            // The customer number is passed together with the serial, so verification is done on
            // this pair, not on the serial alone.
            if (LicenseVerifier.VerifySerialNumber(sn, customerNum))
            {
                // Same rule as the demo path: a positive remaining day count is required before
                // anything is written.
                if (LicenseVerifier.GetRemainingTrialDays(sn) > 0L)
                {
                    var prodLocation =
                        Registry.CurrentUser.OpenSubKey("Software", true)
                            .CreateSubKey("Raltalin")
                            .CreateSubKey(SettingsTool.GetApplicationName())
                            .CreateSubKey(SettingsTool.GetMainVersion());

                    prodLocation.SetValue("org", customerNum.Trim());
                    prodLocation.SetValue("sn", sn);
                    prodLocation.Close();

                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show(
                        this, 
                        "Licensinformationen har nu lagrats.", 
                        SettingsTool.GetApplicationNameAndVersion(), 
                        MessageBoxButtons.OK, 
                        RadMessageIcon.Info);
                }
                else
                {
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show(
                        this, 
                        "Licensinformationen är korrekt men den hör till en prövoperiod\r\n\r\nvilken har gått ut.\r\n\r\nFör att fortsätta använda programmet, var god skriv in information\r\n\r\nom en ny, inköpt licens.", 
                        SettingsTool.GetApplicationNameAndVersion(), 
                        MessageBoxButtons.OK, 
                        RadMessageIcon.Exclamation);
                }
            }
            else
            {
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(
                    this, 
                    "Felaktig licensinformation.\r\n\r\nVar god kontrollera att du skrivit in kundnummer samt serienummer korrekt.", 
                    SettingsTool.GetApplicationNameAndVersion(), 
                    MessageBoxButtons.OK, 
                    RadMessageIcon.Exclamation);
            }
        }

        /// <summary>
        ///     The license form_ load.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void LicenseForm_Load(object sender, EventArgs e)
        {
            // Opening with CreateSubKey creates the key path on first run, so the reads below
            // return their "" defaults instead of failing on a missing key.
            var prodLocation =
                Registry.CurrentUser.OpenSubKey("Software", true)
                    .CreateSubKey("Raltalin")
                    .CreateSubKey(SettingsTool.GetApplicationName())
                    .CreateSubKey(SettingsTool.GetMainVersion());

            // GetValue returns the "" default when a name is absent, so ToString is not called on
            // null for a missing value.
            string customerNo = prodLocation.GetValue("org", "").ToString();
            string licenceKey = prodLocation.GetValue("sn", "").ToString();

            // A verified license disables the demo button even if its trial has expired, so the
            // demo cannot be started again while any valid serial is stored.
            if (LicenseVerifier.VerifySerialNumber(licenceKey, customerNo))
            {
                this.btnDemo.Enabled = false;

                // Only a negative day count clears the serial here. The stored customer number is
                // still shown.
                if (LicenseVerifier.GetRemainingTrialDays(licenceKey) < 0L)
                {
                    licenceKey = "";
                }
            }
            else
            {
                licenceKey = "";
            }

            // Setting the text fires txtCustomerNumber_TextChanged, which recomputes the accept
            // button state.
            this.txtCustomerNumber.Text = customerNo;

            int i = 1;
            // Split with a limit of 4 yields at most four parts, and the last part keeps any extra
            // dashes: "A-B-C-D-E" gives A, B, C and "D-E". An empty key yields one empty part, so
            // only sn1TextBox is set and the other boxes keep their text.
            foreach (string s in licenceKey.Split(new[] { '-' }, 4))
            {
                // i++ numbers the parts 1 to 4 in order. The split limit keeps i within the four
                // cases, so no default case is reached.
                switch (i++)
                {
                    case 1:
                        this.sn1TextBox.Text = s;
                        break;
                    case 2:
                        this.sn2TextBox.Text = s;
                        break;
                    case 3:
                        this.sn3TextBox.Text = s;
                        break;
                    case 4:
                        this.sn4TextBox.Text = s;
                        break;
                }
            }

            prodLocation.Close();
        }

        /// <summary>
        ///     The update license buttons.
        /// </summary>
        private void UpdateLicenseButtons()
        {
            // Accept is enabled only when a customer number is present and every group has at
            // least five characters. Groups of 5, 5, 5 and 4 characters keep it disabled. Longer
            // groups still pass this check and are left to VerifySerialNumber.
            this.btnLicenseAccept.Enabled = this.txtCustomerNumber.Text.Length > 0 && this.sn1TextBox.Text.Length >= 5
                                            && this.sn2TextBox.Text.Length >= 5 && this.sn3TextBox.Text.Length >= 5
                                            && this.sn4TextBox.Text.Length >= 5;
        }

        /// <summary>
        ///     The txt customer number_ text changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void txtCustomerNumber_TextChanged(object sender, EventArgs e)
        {
            this.UpdateLicenseButtons();
        }

        /// <summary>
        ///     The sn 1 text box_ text changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void sn1TextBox_TextChanged(object sender, EventArgs e)
        {
            // Exactly five characters moves focus to the next group, so a typed serial flows
            // across the boxes. Text that jumps past five, as from a paste, does not advance.
            if (this.sn1TextBox.Text.Length == 5)
            {
                this.sn2TextBox.Focus();
            }

            this.UpdateLicenseButtons();
        }

        /// <summary>
        ///     The sn 2 text box_ text changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void sn2TextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.sn2TextBox.Text.Length == 5)
            {
                this.sn3TextBox.Focus();
            }

            this.UpdateLicenseButtons();
        }

        /// <summary>
        ///     The sn 3 text box_ text changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void sn3TextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.sn3TextBox.Text.Length == 5)
            {
                this.sn4TextBox.Focus();
            }

            this.UpdateLicenseButtons();
        }

        /// <summary>
        ///     The sn 4 text box_ text changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void sn4TextBox_TextChanged(object sender, EventArgs e)
        {
            // The last group has no next box, so its handler only updates the accept button.
            this.UpdateLicenseButtons();
        }

        /// <summary>
        ///     The btn exit_ click.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Also reachable with Escape, since the designer makes btnExit the form's
            // CancelButton.
            this.Close();
        }

        #endregion

        /// <summary>
        ///     The Dispose method overrides.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this check keeps Dispose from
            // touching null. Child controls are disposed by base.Dispose.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that wires every handler in this class: Load, the three Click handlers
        /// and the five TextChanged handlers. It also makes the form TopMost with a fixed
        /// tool-window border. The BeginInit/EndInit and SuspendLayout/ResumeLayout pairs bracket
        /// the property setup so layout is applied once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(LicenseForm));
            this.desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            this.radGroupLicense = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel33 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel32 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel31 = new Telerik.WinControls.UI.RadLabel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnExit = new Telerik.WinControls.UI.RadButton();
            this.btnLicenseAccept = new Telerik.WinControls.UI.RadButton();
            this.btnDemo = new Telerik.WinControls.UI.RadButton();
            this.radLabel30 = new Telerik.WinControls.UI.RadLabel();
            this.sn1TextBox = new Telerik.WinControls.UI.RadTextBox();
            this.sn2TextBox = new Telerik.WinControls.UI.RadTextBox();
            this.sn3TextBox = new Telerik.WinControls.UI.RadTextBox();
            this.sn4TextBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel29 = new Telerik.WinControls.UI.RadLabel();
            this.txtCustomerNumber = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupLicense)).BeginInit();
            this.radGroupLicense.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel31)).BeginInit();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLicenseAccept)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDemo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sn1TextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sn2TextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sn3TextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sn4TextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radGroupLicense
            // 
            this.radGroupLicense.Controls.Add(this.radLabel4);
            this.radGroupLicense.Controls.Add(this.radLabel3);
            this.radGroupLicense.Controls.Add(this.radLabel33);
            this.radGroupLicense.Controls.Add(this.radLabel32);
            this.radGroupLicense.Controls.Add(this.radLabel31);
            this.radGroupLicense.Controls.Add(this.panel6);
            this.radGroupLicense.Controls.Add(this.radLabel30);
            this.radGroupLicense.Controls.Add(this.sn1TextBox);
            this.radGroupLicense.Controls.Add(this.sn2TextBox);
            this.radGroupLicense.Controls.Add(this.sn3TextBox);
            this.radGroupLicense.Controls.Add(this.sn4TextBox);
            this.radGroupLicense.Controls.Add(this.radLabel29);
            this.radGroupLicense.Controls.Add(this.txtCustomerNumber);
            this.radGroupLicense.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radGroupLicense.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            this.radGroupLicense.FooterImageIndex = -1;
            this.radGroupLicense.FooterImageKey = "";
            this.radGroupLicense.HeaderImage = global::Raltalin.UI.Properties.Resources.scroll_information24;
            this.radGroupLicense.HeaderImageIndex = -1;
            this.radGroupLicense.HeaderImageKey = "";
            this.radGroupLicense.HeaderMargin = new System.Windows.Forms.Padding(0);
            this.radGroupLicense.HeaderText = "Licensuppgifter";
            this.radGroupLicense.HeaderTextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radGroupLicense.Location = new System.Drawing.Point(0, 139);
            this.radGroupLicense.Name = "radGroupLicense";
            this.radGroupLicense.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.radGroupLicense.Size = new System.Drawing.Size(436, 287);
            this.radGroupLicense.TabIndex = 18;
            this.radGroupLicense.Text = "Licensuppgifter";
            this.radGroupLicense.ThemeName = "Desert";
            // 
            // radLabel4
            // 
            this.radLabel4.AutoSize = false;
            this.radLabel4.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel4.Location = new System.Drawing.Point(10, 174);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.RootElement.StretchHorizontally = true;
            this.radLabel4.RootElement.StretchVertically = true;
            this.radLabel4.Size = new System.Drawing.Size(397, 46);
            this.radLabel4.TabIndex = 22;
            this.radLabel4.Text = "<html>Om du glömt dina licensuppgifter kan du hämta dessa från <a href=\"http://lic" +
    "ensportal.example/licensinformation.aspx\">http://licensportal.example/licensinformation.aspx</a></html>" +
    "";
            this.radLabel4.TextWrap = true;
            // 
            // radLabel3
            // 
            this.radLabel3.AutoSize = false;
            this.radLabel3.Font = new System.Drawing.Font("Calibri", 12F);
            this.radLabel3.Location = new System.Drawing.Point(7, 28);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.RootElement.StretchHorizontally = true;
            this.radLabel3.RootElement.StretchVertically = true;
            this.radLabel3.Size = new System.Drawing.Size(419, 39);
            this.radLabel3.TabIndex = 21;
            this.radLabel3.Text = "Kundnummer och licensnyckel hittar du i ditt bekräftelse e-post meddelande du fått" +
    " av oss vid beställning.";
            this.radLabel3.TextWrap = true;
            // 
            // radLabel33
            // 
            this.radLabel33.Location = new System.Drawing.Point(328, 114);
            this.radLabel33.Name = "radLabel33";
            this.radLabel33.Size = new System.Drawing.Size(8, 16);
            this.radLabel33.TabIndex = 9;
            this.radLabel33.Text = "-";
            this.radLabel33.TextWrap = true;
            this.radLabel33.ThemeName = "Desert";
            // 
            // radLabel32
            // 
            this.radLabel32.Location = new System.Drawing.Point(250, 114);
            this.radLabel32.Name = "radLabel32";
            this.radLabel32.Size = new System.Drawing.Size(8, 16);
            this.radLabel32.TabIndex = 8;
            this.radLabel32.Text = "-";
            this.radLabel32.TextWrap = true;
            this.radLabel32.ThemeName = "Desert";
            // 
            // radLabel31
            // 
            this.radLabel31.Location = new System.Drawing.Point(170, 114);
            this.radLabel31.Name = "radLabel31";
            this.radLabel31.Size = new System.Drawing.Size(8, 16);
            this.radLabel31.TabIndex = 7;
            this.radLabel31.Text = "-";
            this.radLabel31.TextWrap = true;
            this.radLabel31.ThemeName = "Desert";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnExit);
            this.panel6.Controls.Add(this.btnLicenseAccept);
            this.panel6.Controls.Add(this.btnDemo);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(10, 237);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(416, 40);
            this.panel6.TabIndex = 6;
            // 
            // btnExit
            // 
            this.btnExit.AutoSize = true;
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnExit.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new System.Drawing.Point(296, 0);
            this.btnExit.MinimumSize = new System.Drawing.Size(120, 0);
            this.btnExit.Name = "btnExit";
            this.btnExit.RootElement.MinSize = new System.Drawing.Size(120, 0);
            this.btnExit.Size = new System.Drawing.Size(120, 28);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "Avbryt";
            this.btnExit.ThemeName = "Desert";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnLicenseAccept
            // 
            this.btnLicenseAccept.AutoSize = true;
            this.btnLicenseAccept.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnLicenseAccept.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnLicenseAccept.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLicenseAccept.Location = new System.Drawing.Point(120, 0);
            this.btnLicenseAccept.MinimumSize = new System.Drawing.Size(120, 0);
            this.btnLicenseAccept.Name = "btnLicenseAccept";
            this.btnLicenseAccept.RootElement.MinSize = new System.Drawing.Size(120, 0);
            this.btnLicenseAccept.Size = new System.Drawing.Size(120, 28);
            this.btnLicenseAccept.TabIndex = 1;
            this.btnLicenseAccept.Text = "Godkänn";
            this.btnLicenseAccept.ThemeName = "Desert";
            this.btnLicenseAccept.Click += new System.EventHandler(this.btnLicenseAccept_Click);
            // 
            // btnDemo
            // 
            this.btnDemo.AutoSize = true;
            this.btnDemo.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDemo.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDemo.Location = new System.Drawing.Point(0, 0);
            this.btnDemo.MinimumSize = new System.Drawing.Size(120, 0);
            this.btnDemo.Name = "btnDemo";
            this.btnDemo.RootElement.MinSize = new System.Drawing.Size(120, 0);
            this.btnDemo.Size = new System.Drawing.Size(120, 28);
            this.btnDemo.TabIndex = 0;
            this.btnDemo.Text = "14 dagar demo";
            this.btnDemo.ThemeName = "Desert";
            this.btnDemo.Click += new System.EventHandler(this.btnDemo_Click);
            // 
            // radLabel30
            // 
            this.radLabel30.Font = new System.Drawing.Font("Calibri", 12F);
            this.radLabel30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(122)))), ((int)(((byte)(103)))));
            this.radLabel30.Location = new System.Drawing.Point(6, 116);
            this.radLabel30.Name = "radLabel30";
            this.radLabel30.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(122)))), ((int)(((byte)(103)))));
            this.radLabel30.Size = new System.Drawing.Size(89, 22);
            this.radLabel30.TabIndex = 3;
            this.radLabel30.Text = "Licensnyckel";
            this.radLabel30.TextWrap = true;
            ((Telerik.WinControls.UI.RadLabelElement)(this.radLabel30.GetChildAt(0))).Text = "Licensnyckel";
            ((Telerik.WinControls.Primitives.TextPrimitive)(this.radLabel30.GetChildAt(0).GetChildAt(2).GetChildAt(1))).ForeColor = System.Drawing.Color.Black;
            ((Telerik.WinControls.Primitives.TextPrimitive)(this.radLabel30.GetChildAt(0).GetChildAt(2).GetChildAt(1))).TextWrap = true;
            // 
            // sn1TextBox
            // 
            this.sn1TextBox.Location = new System.Drawing.Point(107, 109);
            this.sn1TextBox.Name = "sn1TextBox";
            this.sn1TextBox.Size = new System.Drawing.Size(60, 27);
            this.sn1TextBox.TabIndex = 1;
            this.sn1TextBox.ThemeName = "Desert";
            this.sn1TextBox.TextChanged += new System.EventHandler(this.sn1TextBox_TextChanged);
            // 
            // sn2TextBox
            // 
            this.sn2TextBox.Location = new System.Drawing.Point(184, 109);
            this.sn2TextBox.Name = "sn2TextBox";
            this.sn2TextBox.Size = new System.Drawing.Size(60, 27);
            this.sn2TextBox.TabIndex = 1;
            this.sn2TextBox.ThemeName = "Desert";
            this.sn2TextBox.TextChanged += new System.EventHandler(this.sn2TextBox_TextChanged);
            // 
            // sn3TextBox
            // 
            this.sn3TextBox.Location = new System.Drawing.Point(262, 109);
            this.sn3TextBox.Name = "sn3TextBox";
            this.sn3TextBox.Size = new System.Drawing.Size(60, 27);
            this.sn3TextBox.TabIndex = 1;
            this.sn3TextBox.ThemeName = "Desert";
            this.sn3TextBox.TextChanged += new System.EventHandler(this.sn3TextBox_TextChanged);
            // 
            // sn4TextBox
            // 
            this.sn4TextBox.Location = new System.Drawing.Point(344, 109);
            this.sn4TextBox.Name = "sn4TextBox";
            this.sn4TextBox.Size = new System.Drawing.Size(60, 27);
            this.sn4TextBox.TabIndex = 2;
            this.sn4TextBox.ThemeName = "Desert";
            this.sn4TextBox.TextChanged += new System.EventHandler(this.sn4TextBox_TextChanged);
            // 
            // radLabel29
            // 
            this.radLabel29.Font = new System.Drawing.Font("Calibri", 12F);
            this.radLabel29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(122)))), ((int)(((byte)(103)))));
            this.radLabel29.Location = new System.Drawing.Point(4, 80);
            this.radLabel29.Name = "radLabel29";
            this.radLabel29.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(122)))), ((int)(((byte)(103)))));
            this.radLabel29.Size = new System.Drawing.Size(55, 22);
            this.radLabel29.TabIndex = 1;
            this.radLabel29.Text = "Kundnr";
            this.radLabel29.TextWrap = true;
            ((Telerik.WinControls.UI.RadLabelElement)(this.radLabel29.GetChildAt(0))).Text = "Kundnr";
            ((Telerik.WinControls.Primitives.TextPrimitive)(this.radLabel29.GetChildAt(0).GetChildAt(2).GetChildAt(1))).ForeColor = System.Drawing.Color.Black;
            ((Telerik.WinControls.Primitives.TextPrimitive)(this.radLabel29.GetChildAt(0).GetChildAt(2).GetChildAt(1))).TextWrap = true;
            // 
            // txtCustomerNumber
            // 
            this.txtCustomerNumber.Location = new System.Drawing.Point(107, 75);
            this.txtCustomerNumber.Name = "txtCustomerNumber";
            this.txtCustomerNumber.Size = new System.Drawing.Size(60, 27);
            this.txtCustomerNumber.TabIndex = 0;
            this.txtCustomerNumber.ThemeName = "Desert";
            this.txtCustomerNumber.TextChanged += new System.EventHandler(this.txtCustomerNumber_TextChanged);
            // 
            // radLabel1
            // 
            this.radLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radLabel1.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel1.Location = new System.Drawing.Point(0, 0);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(308, 26);
            this.radLabel1.TabIndex = 19;
            this.radLabel1.Text = "Välkommen till GarteRo";
            this.radLabel1.TextWrap = true;
            // 
            // radLabel2
            // 
            this.radLabel2.AutoSize = false;
            this.radLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.radLabel2.Location = new System.Drawing.Point(0, 26);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.RootElement.StretchHorizontally = true;
            this.radLabel2.RootElement.StretchVertically = true;
            this.radLabel2.Size = new System.Drawing.Size(436, 113);
            this.radLabel2.TabIndex = 20;
            this.radLabel2.Text = resources.GetString("radLabel2.Text");
            this.radLabel2.TextWrap = true;
            // 
            // LicenseForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(436, 426);
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.radGroupLicense);
            this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "LicenseForm";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gartero - licensuppgifter";
            this.ThemeName = "Desert";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LicenseForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radGroupLicense)).EndInit();
            this.radGroupLicense.ResumeLayout(false);
            this.radGroupLicense.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel31)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLicenseAccept)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDemo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sn1TextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sn2TextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sn3TextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sn4TextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
