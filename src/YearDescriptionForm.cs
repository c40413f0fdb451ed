/*
 * Collects a beneficiary's yearly circumstances from yes/no radio pairs, choice groups and text
 * boxes, and prints them as an annual report. Nothing is loaded into the form. On save,
 * AddFormInputToDto builds a fresh YearDescriptionDto from the controls, and AddBeneficiaryData
 * and AddAuthorityData attach rows fetched through BusinessManager. The period start and end days
 * are converted to dates, and the DTO is passed to GetAnnualReport, whose result ReportViewerForm
 * displays. The order matters because only AddFormInputToDto creates mDto, and the other two
 * helpers write into it. Toggle handlers keep each free-text box enabled only while its
 * controlling radio button is checked, and clear the box otherwise.
 */
namespace Raltalin.UI
{
    using System;
    using System.Data;

    using Business;
    using Telerik.WinControls;
    using Utilities;

    using Dto;

    public partial class YearDescriptionForm : Telerik.WinControls.UI.RadForm
    {        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadLabel radLabel33;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadRadioButton radioPensionMig;
        private Telerik.WinControls.UI.RadRadioButton radioPensionBeneficiary;
        private System.Windows.Forms.Panel panel3;
        private Telerik.WinControls.UI.RadRadioButton radioPengarKonto;
        private Telerik.WinControls.UI.RadRadioButton radioPengarBesok;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel11;
        private Telerik.WinControls.UI.RadRadioButton radioHemforsakringNej;
        private Telerik.WinControls.UI.RadRadioButton radioHemforsakringJa;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private System.Windows.Forms.Panel panel10;
        private Telerik.WinControls.UI.RadRadioButton radioForsorjningsstodNej;
        private Telerik.WinControls.UI.RadRadioButton radioForsorjningsstodJa;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private System.Windows.Forms.Panel panel9;
        private Telerik.WinControls.UI.RadRadioButton radioBostadsstodNej;
        private Telerik.WinControls.UI.RadRadioButton radioBostadsstodJa;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private System.Windows.Forms.Panel panel8;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private System.Windows.Forms.Panel panel7;
        private Telerik.WinControls.UI.RadRadioButton radioVistelseNej;
        private Telerik.WinControls.UI.RadRadioButton radioVistelseJa;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private System.Windows.Forms.Panel panel6;
        private Telerik.WinControls.UI.RadRadioButton radioBesok2;
        private Telerik.WinControls.UI.RadRadioButton radioBesok1;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private System.Windows.Forms.Panel panel5;
        private Telerik.WinControls.UI.RadRadioButton radioBoGrupp;
        private Telerik.WinControls.UI.RadRadioButton radioBoHem;
        private Telerik.WinControls.UI.RadLabel radLabel12;
        private Telerik.WinControls.UI.RadRadioButton radioAvtalBoendeEkonomiJa;
        private Telerik.WinControls.UI.RadRadioButton radioPensionAnnan;
        private Telerik.WinControls.UI.RadRadioButton radioBoAnnat;
        private Telerik.WinControls.UI.RadRadioButton radioBesok4;
        private Telerik.WinControls.UI.RadRadioButton radioBesok3;
        private System.Windows.Forms.Panel panel12;
        private Telerik.WinControls.UI.RadRadioButton radioHemtjanstNej;
        private Telerik.WinControls.UI.RadRadioButton radioHemtjanstJa;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private System.Windows.Forms.Panel panel13;
        private Telerik.WinControls.UI.RadRadioButton radioLSSJa;
        private Telerik.WinControls.UI.RadLabel radLabel10;
        private System.Windows.Forms.Panel panel14;
        private Telerik.WinControls.UI.RadRadioButton radioAssistentJa;
        private Telerik.WinControls.UI.RadLabel radLabel11;
        private System.Windows.Forms.Panel panel15;
        private Telerik.WinControls.UI.RadRadioButton radioArvodeEkonomiNej;
        private Telerik.WinControls.UI.RadRadioButton radioArvodeEkonomiJa;
        private Telerik.WinControls.UI.RadLabel radLabel13;
        private System.Windows.Forms.Panel panel16;
        private Telerik.WinControls.UI.RadRadioButton radioArvodeOmvardnadNej;
        private Telerik.WinControls.UI.RadRadioButton radioArvodeOmvardnadJa;
        private Telerik.WinControls.UI.RadLabel radLabel14;
        private System.Windows.Forms.Panel panel17;
        private Telerik.WinControls.UI.RadButton btnAbort;
        private Telerik.WinControls.UI.RadButton btnSave;
        private Telerik.WinControls.UI.RadRadioButton radioAssistentNej;
        private Telerik.WinControls.UI.RadRadioButton radioLSSNej;
        private Telerik.WinControls.UI.RadTextBox txtPhoneAmount3;
        private Telerik.WinControls.UI.RadTextBox txtPhoneAmount2;
        private Telerik.WinControls.UI.RadTextBox txtPhoneAmount1;
        private Telerik.WinControls.UI.RadRadioButton radioAvtalBoendeEkonomiNej;
        private Telerik.WinControls.UI.RadLabel radLabel17;
        private Telerik.WinControls.UI.RadLabel radLabel16;
        private Telerik.WinControls.UI.RadLabel radLabel15;
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private Telerik.WinControls.UI.RadTextBox txtPensionAnnan;
        private Telerik.WinControls.UI.RadTextBox txtVistelseVart;
        private Telerik.WinControls.UI.RadTextBox txtBoAnnat;
        private System.Windows.Forms.Panel panel18;
        private Telerik.WinControls.UI.RadTextBox txtKostnadsersattning;
        private Telerik.WinControls.UI.RadRadioButton radioKostnadErsattningBegaresNej;
        private Telerik.WinControls.UI.RadRadioButton radioKostnadErsattningBegaresJa;
        private Telerik.WinControls.UI.RadLabel radLabel18;
        private System.Windows.Forms.Panel pnlContainer;

        private readonly int mBeneficiaryId;
        private readonly BusinessManager mBusinessManager;
        /// <summary>
        /// Day numbers within mYear, kept as given. They become dates only in btnSave_Click,
        /// through CalenderUtility.GetDateFromYearAndDay.
        /// </summary>
        private readonly int mPeriodEndDay;
        private readonly int mPeriodStartDay;

        private readonly int mYear;        
        /// <summary>
        /// Null until the first save. Each save replaces it with a new object, so no values carry
        /// over between saves.
        /// </summary>
        private YearDescriptionDto mDto;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// new yeardescription
        /// </summary>
        public YearDescriptionForm(BusinessManager pBusinessManager, int pBeneficiaryId, int pYear, int pStartDay, int pEndday)
        {
            // No year description is read here or in the empty Load handler, so the controls
            // always start at their designer defaults.
            InitializeComponent();

            mBusinessManager = pBusinessManager;
            mYear = pYear;
            mBeneficiaryId = pBeneficiaryId;
            mPeriodStartDay = pStartDay;
            mPeriodEndDay = pEndday;
        }

        /// <summary>
        /// Yes/no pairs are read from the "Ja" button only. A "Nej" answer and a pair with neither
        /// button checked both produce false.
        /// </summary>
        private void AddFormInputToDto()
        {            
            mDto = new YearDescriptionDto();
            
            mDto.ArvodeBegaranEkonomi = radioArvodeEkonomiJa.IsChecked;
            mDto.ArvodePersonligOmvard = radioArvodeOmvardnadJa.IsChecked;
            mDto.Assistent = radioAssistentJa.IsChecked;
            mDto.AvtalBoendeEkonomi = radioAvtalBoendeEkonomiJa.IsChecked;
            mDto.Hemforsakring = radioHemforsakringJa.IsChecked;
            mDto.Hemtjanst = radioHemtjanstJa.IsChecked;
            mDto.LSS = radioLSSJa.IsChecked;
            
            mDto.SoktBostadsbidrag = radioBostadsstodJa.IsChecked;
            mDto.SoktForsorjningsstod = radioForsorjningsstodJa.IsChecked;

            mDto.VistelseUtanfor = radioVistelseJa.IsChecked;
            mDto.KostnadsersattningBegares = radioKostnadErsattningBegaresJa.IsChecked;

            // The phone texts are copied as typed. Their keypress handlers are the only filter on
            // them.
            mDto.PhoneBeneficiary = txtPhoneAmount1.Text;
            mDto.PhoneDependants = txtPhoneAmount2.Text;
            mDto.PhoneOther = txtPhoneAmount3.Text;
            // txtBoAnnat is cleared whenever radioBoAnnat is unchecked, so this field is empty
            // unless "other" housing is chosen.
            mDto.BottHosAnnanVem = txtBoAnnat.Text;
            
            // Choice groups are stored as an "X" on the string field of the checked option. The
            // other options' fields are left untouched and keep whatever the new DTO starts with.
            if (radioPensionMig.IsChecked)
            {
                mDto.PensionMe = "X";                    
            }
            
            if (radioPensionBeneficiary.IsChecked)
            {
                mDto.PensionBenificiary = "X";
            }
            
            if (radioPensionAnnan.IsChecked)
            {
                mDto.PensionOther = "X";
            }

            // Copied unconditionally. It is still empty unless radioPensionAnnan is checked,
            // because that button's toggle handler clears the box.
            mDto.PensionOtherWho = txtPensionAnnan.Text;

            // Unlike the other groups, pocket money writes both fields explicitly, one "X" and one
            // empty string. If neither button is checked, both fields keep the DTO's initial
            // values.
            if (radioPengarBesok.IsChecked)
            {
                mDto.PocketMoneyVisit = "X";
                mDto.PocketMoneyAccount = "";
            }

            if (radioPengarKonto.IsChecked)
            {
                mDto.PocketMoneyVisit = "";
                mDto.PocketMoneyAccount = "X";
            }

            if (radioBoHem.IsChecked)
            {
                mDto.BottIHem = "X";
            }

            if (radioBoGrupp.IsChecked)
            {
                mDto.BottGrupp = "X";
            }

            if (radioBoAnnat.IsChecked)
            {
                mDto.BottHosAnnan = "X";
            }

            // The four visit options follow the same one-"X" pattern as the housing group.
            if (radioBesok1.IsChecked)
            {
                mDto.Visit1 = "X";
            }

            if (radioBesok2.IsChecked)
            {
                mDto.Visit2 = "X";
            }

            if (radioBesok3.IsChecked)
            {
                mDto.Visit3 = "X";
            }

            if (radioBesok4.IsChecked)
            {
                mDto.Visit4 = "X";
            }

            // The amount is copied only when reimbursement is requested. Otherwise
            // KostnadsersattningSumma keeps the DTO's initial value.
            if (radioKostnadErsattningBegaresJa.IsChecked)
            {
                mDto.KostnadsersattningSumma = txtKostnadsersattning.Text;
            }

            // Empty unless radioVistelseJa is checked, because its toggle handler clears the box.
            mDto.VistelseUtanforVart = txtVistelseVart.Text;
        }

        /// <summary>
        /// Requires mDto to exist, so it must run after AddFormInputToDto. A null row leaves an
        /// empty BenificiaryDto, and the report then gets blank name fields instead of an
        /// exception.
        /// </summary>
        private void AddBeneficiaryData()
        {
            DataRow rowBeneficiary = mBusinessManager.GetBeneficiary(mBeneficiaryId).Data;

            mDto.Benificiary = new BenificiaryDto();

            if (rowBeneficiary != null)
            {
                // Column values are converted with ToString, so a DBNull value becomes an empty
                // string.
                mDto.Benificiary.FirstName = rowBeneficiary["firstname"].ToString();
                mDto.Benificiary.LastName = rowBeneficiary["lastname"].ToString();
                mDto.Benificiary.PersonNo = rowBeneficiary["personno"].ToString();
            }
        }

        /// <summary>
        /// The authority is looked up by the beneficiary id. Like AddBeneficiaryData, a null row
        /// leaves an empty AuthorityDto attached to the DTO.
        /// </summary>
        private void AddAuthorityData()
        {
            mDto.Authority = new AuthorityDto();
            
            DataRow rowAuthority = mBusinessManager.GetAuthority(mBeneficiaryId).Data;

            if (rowAuthority != null)
            {
                mDto.Authority.Adress = rowAuthority["adress"].ToString(); 
                mDto.Authority.City = rowAuthority["city"].ToString();
                mDto.Authority.Name = rowAuthority["name"].ToString();
                mDto.Authority.PostalCode = rowAuthority["postalcode"].ToString();
                mDto.Authority.Phone = rowAuthority["phone"].ToString();
            }            
        }

        private void YearDescriptionForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The three helper calls must stay in this order, because AddFormInputToDto creates the
        /// mDto that the other two fill. This handler only prints: it builds the report from mDto
        /// and shows it, and nothing here stores the DTO.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            AddFormInputToDto();
            AddBeneficiaryData();
            AddAuthorityData();
            mDto.PeriodStart = CalenderUtility.GetDateFromYearAndDay(mYear, mPeriodStartDay);
            mDto.PeriodEnd = CalenderUtility.GetDateFromYearAndDay(mYear, mPeriodEndDay);

            // The DTO is rendered with the report layout named "standard". The viewer receives the
            // finished report.
            ReportViewerForm form = new ReportViewerForm(mBusinessManager.GetPrint(-1, 0).GetAnnualReport("standard", mDto));
            form.ShowDialog(this);
            // The viewer is disposed only after its modal dialog closes, and this form closes
            // right after.
            form.Dispose();
            Close();
        }

        /// <summary>
        /// Enables the "other pension" text box only while its radio button is checked. Clearing
        /// the box on uncheck keeps a stale name out of PensionOtherWho.
        /// </summary>
        private void radioPensionAnnan_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            txtPensionAnnan.Enabled = radioPensionAnnan.IsChecked;
            if (!radioPensionAnnan.IsChecked)
            {
                txtPensionAnnan.Text = "";
            }
        }

        /// <summary>
        /// Same gating for the place of the stay outside the home, which feeds VistelseUtanforVart.
        /// </summary>
        private void radioVistelseJa_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            txtVistelseVart.Enabled = radioVistelseJa.IsChecked;
            if (!radioVistelseJa.IsChecked)
            {
                txtVistelseVart.Text="";
            }
        }

        /// <summary>
        /// Same gating for the "lives with someone else" text, which feeds BottHosAnnanVem.
        /// </summary>
        private void radioBoAnnat_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            txtBoAnnat.Enabled = radioBoAnnat.IsChecked;
            if (!radioBoAnnat.IsChecked)
            {
                txtBoAnnat.Text = "";
            }
        }

        /// <summary>
        /// Handled takes the helper's result, and a true result keeps the keystroke out of the box.
        /// The three phone boxes share this rule.
        /// </summary>
        private void txtPhoneAmount1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        private void txtPhoneAmount2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        private void txtPhoneAmount3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
        }

        /// <summary>
        /// Gates the amount box on the "Ja" button. The clearing here and the check in
        /// AddFormInputToDto both keep an old amount out of the report.
        /// </summary>
        private void radioKostnadErsattningBegaresJa_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            txtKostnadsersattning.Enabled = radioKostnadErsattningBegaresJa.IsChecked;
            if (!radioKostnadErsattningBegaresJa.IsChecked)
            {
                txtKostnadsersattning.Text = "";
            }
        }

        /// <summary>
        /// The amount uses the currency-format helper, not the numeric one used by the phone boxes.
        /// </summary>
        private void txtKostnadsersattning_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = ValidationUtility.IsValidCurrencyFormat(e.KeyChar);
        }
    }
}
