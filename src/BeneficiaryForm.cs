/*
 * Runs the window for one beneficiary. A tree selects which section panel is visible, and each
 * panel lists, edits or prints one kind of record, most of them for the accounting year held in
 * mYear. Each section that has a business object leaves it null until the panel is first shown.
 * Sections bound to a year are set back to null when the year changes, so the next visit reloads
 * them. Edits and deletes go through those objects, behind a confirmation that
 * BusinessManager.ConfirmOnEdit switches on, and then refill the section. Printing builds a
 * ReportBusiness for a day-of-year range, shows a report viewer and then drops the ReportBusiness.
 * Most load, edit and delete steps catch exceptions and show them in a themed message box.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Raltalin.Business;
using Raltalin.Utilities;
using System.Drawing;
using Telerik.WinControls;
using Raltalin.Data;

namespace Raltalin.UI
{
	public partial class BeneficiaryForm : Telerik.WinControls.UI.RadForm
	{
		/// <summary>
		/// Id of the beneficiary that every business call and child dialog in this form is scoped
		/// to; fixed at construction.
		/// </summary>
		readonly int mBeneficiaryId;
		/// <summary>
		/// Source of every business object used here; it is also passed on to each edit dialog
		/// opened from this form.
		/// </summary>
		readonly BusinessManager mBusinessManager;
		/// <summary>
		/// Monetary account rows behind the account-book combo. InitReport looks up the chosen
		/// account in these rows, so UpdatePrintAccountBook must have filled them before an account
		/// book is printed.
		/// </summary>
		private DataRowCollection mAccountRows;
		private AnnualNoteBusiness mAnnualNoteBusiness;
		/// <summary>
		/// Row shown in the annual note panel. It is edited in place between BeginEdit and EndEdit
		/// and then handed back to mAnnualNoteBusiness when saved.
		/// </summary>
		private DataRow mAnnualNoteRow;
		/// <summary>
		/// Cache for the asset section. Like the other section business fields, null means "not
		/// loaded yet", and YearChanged sets it back to null so the next visit reloads for the new
		/// year.
		/// </summary>
		private AccountsBusiness mAssetBusiness;
		private AttachmentsBusiness mAttachmentsBusiness;
		private BeneficiaryBusiness mBeneficiaryBusiness;
		/// <summary>
		/// Contact row that UpdateContactData loads into the contact panel and EditContactData
		/// writes the edited controls back into.
		/// </summary>
		private DataRow mBeneficiaryRow;
		private AccountsBusiness mDebtBusiness;
		/// <summary>
		/// Loaded by beneficiary id only, so unlike the account, log and attachment caches it is
		/// never cleared when the year changes.
		/// </summary>
		private DependantsBusiness mDependantsBusiness;
		private DiariumsBusiness mDiariumsBusiness;
		private DrivelogsBusiness mDrivelogsBusiness;
		private BookBusiness mExpenseBusiness;
		/// <summary>
		/// Start and end of the print range as day-of-year numbers within mYear, counting from 1.
		/// They are set by the month combo, PreparePrintAccountBook,
		/// PreparePrintAccountSpecification or UpdatePrintPeriod(true).
		/// </summary>
		private int mFromDay;
		private BookBusiness mIncomeBusiness;
		private AccountsBusiness mMonetaryBusiness;
		/// <summary>
		/// Built just before a report and set back to null by CleanUpAfterPrint once the viewer has
		/// closed. InitReport reads it, so each print path sets it first.
		/// </summary>
		private ReportBusiness mPrintBusiness;
		private int mToDay;
		/// <summary>
		/// Selected accounting year. A value of 0 means no year exists or none is chosen, and
		/// UpdateSectionSelection then lets only the contact panel and the year panel open.
		/// </summary>
		private int mYear;
		private YearsBusiness mYearsBusiness;
		/// <summary>
		/// List form this window was opened from; it gets focus back when this form closes.
		/// </summary>
		readonly BeneficiariesForm beneficiariesForm;
		/// <summary>
		/// Section panel now visible on the right. UpdateSectionSelection hides it before showing
		/// the next one.
		/// </summary>
		private Panel currentSectionPanel;
		/// <summary>
		/// Last year that YearChanged acted on. It stays 0 until the first year is seen, so the
		/// first selection after loading only records the year and does not clear caches or show a
		/// message.
		/// </summary>
		private int previousYear;

		/// <summary>
		/// Standard form disposal: the components container is released only on an explicit
		/// dispose, and the base form then releases the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only stores its arguments. No data is read until the Load handler runs Initialize.
		/// </summary>
		public BeneficiaryForm(BusinessManager businessManager, int beneficiaryId, BeneficiariesForm beneficiariesForm)
		{
			InitializeComponent();

			this.beneficiariesForm = beneficiariesForm;
			mBusinessManager = businessManager;
			mBeneficiaryId = beneficiaryId;
		}

		/// <summary>
		/// Lets the calling list form tell which beneficiary this window shows.
		/// </summary>
		public int BeneficiaryId { get { return mBeneficiaryId; } }

		/// <summary>
		/// Maps the selected tree node to a panel, loads that section's data if its cache is still
		/// null, then hides the old panel and shows the new one. The index comes from
		/// NavigationHelper.GetActualNodeIndex, so the case numbers follow that helper's numbering
		/// of the tree. Some sections (year-bound prints) need no loading here because their
		/// buttons build the data when pressed.
		/// </summary>
		private void UpdateSectionSelection()
		{
			var node = radTreeView1.SelectedNode;
			int actualIndex = NavigationHelper.GetActualNodeIndex(radTreeView1, node);
			var previousSectionPanel = this.currentSectionPanel;
			Panel currentSectionPanelTemp = null;

			// Without a year, every node other than the first is treated as the year node, so no
			// year-bound section or print panel runs with mYear 0. Example: choosing index 5
			// (incomes) with mYear 0 opens the year panel instead.
			if (this.mYear == 0)
				if (actualIndex != 0)
					actualIndex = 1;

			switch (actualIndex)
			{
				case 0:
					currentSectionPanelTemp = this.pnlSectionContact;
					if (mBeneficiaryBusiness == null) this.UpdateContactData();
					break;
				case 1:
					currentSectionPanelTemp = this.pnlSectionYear;
					// With years already loaded, only the year panel's controls are refilled; a
					// full load also runs the prompt that offers to create a first year.
					if (mYearsBusiness == null) this.UpdateYearsData(); else this.UpdateYearButtonsAndLabels();
					break;
				case 2:
					currentSectionPanelTemp = this.pnlSectionMonetary;
					if (mMonetaryBusiness == null) this.UpdateMonetaryData();
					break;
				case 3:
					currentSectionPanelTemp = this.pnlSectionTransfer;
					break;
				case 4:
					currentSectionPanelTemp = this.pnlSectionAsset;
					if (mAssetBusiness == null) this.UpdateAssetData();
					break;
				case 5:
					currentSectionPanelTemp = this.pnlSectionIncome;
					if (mIncomeBusiness == null) this.UpdateIncomeData();
					break;
				case 6:
					currentSectionPanelTemp = this.pnlSectionExpense;
					if (mExpenseBusiness == null) this.UpdateExpenseData();
					break;
				case 7:
					currentSectionPanelTemp = this.pnlSectionDebt;
					if (mDebtBusiness == null) this.UpdateDebtData();
					break;
				case 8:
					currentSectionPanelTemp = this.pnlSectionAnnualNote;
					if (mAnnualNoteBusiness == null) this.UpdateAnnualNoteData();
					break;
				case 9:
					currentSectionPanelTemp = this.pnlSectionDriveLog;
					if (mDrivelogsBusiness == null) this.UpdateDrivelogData();
					break;
				case 10:
					currentSectionPanelTemp = this.pnlSectionDiarium;
					if (mDiariumsBusiness == null) this.UpdateDiariumData();
					break;
				case 11:
					currentSectionPanelTemp = this.pnlSectionAttachment;
					if (mAttachmentsBusiness == null) this.UpdateAttachmentData();
					break;
				case 12:
					// Indices 12 and 22 keep the current panel: it is hidden below and at once
					// shown again, so the view does not change.
					currentSectionPanelTemp = previousSectionPanel;
					break;
				case 13:
					currentSectionPanelTemp = this.pnlSectionPrintAccountSpecification;
					// Refilled on every visit rather than cached, so its pickers and radio choice
					// are reset to the current year each time the panel opens.
					this.UpdatePrintAccountSpecification();
					break;
                case 14:
				    // Refilled on every visit as well: the month goes back to the first entry and
				    // the account list is read again.
				    this.UpdatePrintAccountBook();
				    currentSectionPanelTemp = this.pnlSectionPrintAccountBook;
					break;
                case 15:
					// These print panels load nothing when opened; their buttons build the report
					// data when pressed.
					currentSectionPanelTemp = this.pnlSectionPrintYear;
					break;
				case 16:
					currentSectionPanelTemp = this.pnlSectionPrintAssets;
					break;
                case 17:
					currentSectionPanelTemp = this.pnlSectionYearDescription;
					break;
                case 18:
					currentSectionPanelTemp = this.pnlSectionPrintDependants;
					break;
                case 19:
				    currentSectionPanelTemp = this.pnlSectionPrintAttachments;
					break;
                case 20:
				    currentSectionPanelTemp = this.pnlSectionPrintDiarium;
					break;
                case 21:
				    currentSectionPanelTemp = this.pnlSectionPrintDrivelog;
					break;
                case 22:
					currentSectionPanelTemp = previousSectionPanel;
					break;
				case 23:
					if (mDependantsBusiness == null) this.UpdateDependantsData();
					currentSectionPanelTemp = this.pnlSectionDependants;
					break;
                
                // Any other index shows no panel: the old one is hidden and currentSectionPanel
                // becomes null.
                default:
					currentSectionPanelTemp = null;
					break;
			}

            // The field is updated before the visibility changes, so the next call hides whichever
            // panel was chosen here.
            this.currentSectionPanel = currentSectionPanelTemp;
			
			// The old panel is hidden first, then the new one is shown and brought to front, so
			// the old one does not stay visible behind it.
			if (previousSectionPanel != null) previousSectionPanel.Visible = false;

			if (currentSectionPanelTemp != null)
			{
				currentSectionPanelTemp.Visible = true;
				currentSectionPanelTemp.BringToFront();
			}
		}

		/// <summary>
		/// Loads the contact data and the year list up front, since the contact panel is shown
		/// first and every year-bound section needs mYear; called from the Load handler.
		/// </summary>
		private void Initialize()
		{
            this.UpdateContactData();
			this.UpdateYearsData();
			this.radTreeView1.ExpandAll();
		}

		private void ResetMinAndMaxDate()
		{
			//Telerik component upsets if default min and max values ar exceeded, so reset to defaults first.
            //Else we got a problem when a new min or max is assigned and value of picker exceeds limit..
            this.yearPanelstartdayDateTimePicker.MinDate = new DateTime(1900, 1, 1);
            this.yearPanelstartdayDateTimePicker.MaxDate = new DateTime(2200, 12, 31);

            this.yearPanelEndDateTimePicker.MinDate = new DateTime(1900, 1, 1);
            this.yearPanelEndDateTimePicker.MaxDate = new DateTime(2200, 12, 31);

			// The print-range pickers get the same wide limits, because SetMinAndMaxDate narrows
			// them too.
			this.startDatePickerKonto.MinDate = new DateTime(1900, 1, 1);
			this.startDatePickerKonto.MaxDate = new DateTime(2200, 12, 31);
			this.EndDatePickerKonto.MinDate = new DateTime(1900, 1, 1);
			this.EndDatePickerKonto.MaxDate = new DateTime(2200, 12, 31);
		}

		/// <summary>
		/// Narrows the year pickers and the print-range pickers to mYear. Run it only after
		/// ResetMinAndMaxDate and after the year row has been loaded into the pickers, because the
		/// lower limits of the end pickers are taken from the start picker's current value.
		/// </summary>
		private void SetMinAndMaxDate()
		{
			try
			{
			    this.yearPanelstartdayDateTimePicker.MinDate = new DateTime(mYear, 1, 1);
			    this.yearPanelstartdayDateTimePicker.MaxDate = new DateTime(mYear, 12, 31);

			    // The end picker may not go before the start date now shown, which keeps start and
			    // end in order.
			    this.yearPanelEndDateTimePicker.MinDate = this.yearPanelstartdayDateTimePicker.Value;
			    this.yearPanelEndDateTimePicker.MaxDate = new DateTime(mYear, 12, 31);

                // NullDate becomes the day before the first allowed date, one day outside the
                // range.
                this.yearPanelstartdayDateTimePicker.NullDate = this.yearPanelstartdayDateTimePicker.MinDate.AddDays(-1);
			
				this.startDatePickerKonto.MinDate = new DateTime(mYear, 1, 1);
				this.startDatePickerKonto.MaxDate = new DateTime(mYear, 12, 31);
				
				// The lower limit of the print end picker comes from the year panel's start
				// picker, not from startDatePickerKonto.
				this.EndDatePickerKonto.MinDate = this.yearPanelstartdayDateTimePicker.Value;
				this.EndDatePickerKonto.MaxDate = new DateTime(mYear, 12, 31);
				
				// Same rule as above: the year panel's minimum is the first day of mYear, which is
				// also this picker's own minimum, so its NullDate is the day before that.
				this.startDatePickerKonto.NullDate = this.yearPanelstartdayDateTimePicker.MinDate.AddDays(-1);
			}
			catch (Exception ex)
			{
				// RadMessageBox.SetThemeName is static, so each message box in this form sets the
				// theme name just before it is shown.
				RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Ett fel inträffade " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Loads the dependants once per form, keyed only by the beneficiary. Later calls reuse the
		/// cached object and only refill the list and the buttons.
		/// </summary>
		private void UpdateDependantsData()
		{
			try
			{
				if (mDependantsBusiness == null) mDependantsBusiness = mBusinessManager.GetDependants(mBeneficiaryId);
				UserUtility.FillListView(listViewDependants, mDependantsBusiness.Dependants);
				// Runs after the refill, so edit and delete are enabled only if a row is still
				// selected.
				UpdateDependantsButtons();
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta info om anhöriga: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Edit and delete act on the selected row, so both follow whether the list has any
		/// selection; the other sections' button methods use the same rule.
		/// </summary>
		private void UpdateDependantsButtons()
		{
			bool state = this.listViewDependants.SelectedItems.Count > 0;
			this.btnDependantsEdit.Enabled = state;
			this.btnDependantsDelete.Enabled = state;
		}

		/// <summary>
		/// ConfirmOnEdit decides whether to ask first or delete at once. Both paths delete the
		/// selected row through the cached business object and then refill the list. The question
		/// defaults to its second button, No, so pressing Enter does not delete.
		/// </summary>
		private void DeleteDependant()
		{
			try
			{
				if (mBusinessManager.ConfirmOnEdit())
				{
                    RadMessageBox.SetThemeName("Desert");
					// The prompt names the dependant by first and last name, taken from the
					// selected row's columns.
					DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ta bort markerad anhörig?\r\n\r\nMarkerat anhörig: " +
                                                     UserUtility.GetSelectedRowText(this.listViewDependants, "firstname", "lastname"),"Bekräftelse",
                                                     MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                     MessageBoxDefaultButton.Button2);
					if (confirmResult == DialogResult.Yes)
					{
						// GetSelectedRow gives the value handed to DeleteDependant; the other
						// delete methods pass their selected row in the same way.
						var currentRow = UserUtility.GetSelectedRow(this.listViewDependants);
						mDependantsBusiness.DeleteDependant(currentRow);
						UpdateDependantsData();
					}
				}
				else
				{
					// Without confirmation the row is deleted at once.
					var currentRow = UserUtility.GetSelectedRow(this.listViewDependants);
					mDependantsBusiness.DeleteDependant(currentRow);
					UpdateDependantsData();
				}
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort tillgång: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}

		private void UpdateDrivelogButtons()
		{
			var state = this.listViewDrivelogs.SelectedItems.Count > 0;
			this.btnDrivelogEdit.Enabled = state;
			this.btnDrivelogDelete.Enabled = state;
		}
		
		/// <summary>
		/// Drive logs are keyed by beneficiary and year, so YearChanged clears this cache;
		/// FillListView also gets mYear for these rows.
		/// </summary>
		private void UpdateDrivelogData()
		{
			try
			{
				// Loads only when the cache is null; later refreshes reuse the same object.
				if (mDrivelogsBusiness == null) mDrivelogsBusiness = mBusinessManager.GetDrivelogs(mBeneficiaryId, mYear);
				UserUtility.FillListView(listViewDrivelogs, mDrivelogsBusiness.Drivelogs,mYear);
				UpdateDrivelogButtons();
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta info om körjournal: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Same confirm-or-delete pattern as DeleteDependant. The prompt names the entry by its
		/// name column.
		/// </summary>
		private void DeleteDrivelog()
		{
			try
			{
				if (mBusinessManager.ConfirmOnEdit())
				{
                    RadMessageBox.SetThemeName("Desert");
					DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ta bort markerad körjournal post?\r\n\r\nMarkerat post: " +
                                                     UserUtility.GetSelectedRowText(this.listViewDrivelogs, "name"),"Körjournal",
                                                     MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                     MessageBoxDefaultButton.Button2);
					if (confirmResult == DialogResult.Yes)
					{
						var currentRow = UserUtility.GetSelectedRow(this.listViewDrivelogs);
						mDrivelogsBusiness.DeleteDrivelog(currentRow);
						UpdateDrivelogData();
					}
				}
				else
				{
					var currentRow = UserUtility.GetSelectedRow(this.listViewDrivelogs);
					mDrivelogsBusiness.DeleteDrivelog(currentRow);
					UpdateDrivelogData();
				}
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort körjournal post: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}

		/// <summary>
		/// Edit and delete both need a selected diarium row.
		/// </summary>
		private void UpdateDiariumButtons()
		{
			var state = this.listViewDiarium.SelectedItems.Count > 0;
			this.btnDiariumEdit.Enabled = state;
			this.btnDiariumDelete.Enabled = state;
		}
		
		/// <summary>
		/// Keyed by beneficiary and year like the drive logs, and likewise cleared by YearChanged;
		/// mYear is passed to FillListView as well.
		/// </summary>
		private void UpdateDiariumData()
		{
			try
			{
				if (mDiariumsBusiness == null) mDiariumsBusiness = mBusinessManager.GetDiariums(mBeneficiaryId, mYear);
				UserUtility.FillListView(listViewDiarium, mDiariumsBusiness.Diariums,mYear);
				UpdateDiariumButtons();
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta info om diarium: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Same confirm-or-delete pattern as DeleteDependant, on the diarium list.
		/// </summary>
		private void DeleteDiarium()
		{
			try
			{
				if (mBusinessManager.ConfirmOnEdit())
				{
                    RadMessageBox.SetThemeName("Desert");
					DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ta bort markerad dagboksnotering?\r\n\r\nMarkerat post: " +
                                                     UserUtility.GetSelectedRowText(this.listViewDiarium, "name"),"Dagbok",
                                                     MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                     MessageBoxDefaultButton.Button2);
					if (confirmResult == DialogResult.Yes)
					{
						var currentRow = UserUtility.GetSelectedRow(this.listViewDiarium);
						mDiariumsBusiness.DeleteDiarium(currentRow);
						UpdateDiariumData();
					}
				}
				else
				{
					var currentRow = UserUtility.GetSelectedRow(this.listViewDiarium);
					mDiariumsBusiness.DeleteDiarium(currentRow);
					UpdateDiariumData();
				}
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort dagboksnotering: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Fills the contact panel from the beneficiary row and puts it back in view mode: text
		/// boxes and combos locked, save and abort hidden, edit and authority buttons enabled. It
		/// rewrites every bound control from mBeneficiaryRow, so it is also how unsaved input is
		/// thrown away.
		/// </summary>
		private void UpdateContactData()
		{
			try
			{
                if (mBeneficiaryBusiness == null) mBeneficiaryBusiness = mBusinessManager.GetBeneficiary(mBeneficiaryId);
				mBeneficiaryRow = mBeneficiaryBusiness.Data;
				// FillControls copies the row's columns into the matching controls of the contact
				// panel.
				UserUtility.FillControls(this.pnlSectionContact.Controls, mBeneficiaryRow);
				
				// A stored type that is not among the combo's items leaves SelectedIndex at -1.
				// The first item is then chosen, and that item's text is what EditContactData will
				// write back on the next save.
				this.cboTrusteetype.SelectedItem = mBeneficiaryRow["trusteetype"].ToString();
				if (this.cboTrusteetype.SelectedIndex == - 1)
					this.cboTrusteetype.SelectedIndex = 0;

			    this.cboBenificiaryType.SelectedItem = mBeneficiaryRow["benificiarytype"].ToString();
			    if (this.cboBenificiaryType.SelectedIndex == -1)
			        this.cboBenificiaryType.SelectedIndex = 0;
				
				// The window title shows the beneficiary's first and last name from the row.
				this.Text = "Huvudman: " + mBeneficiaryRow["firstname"] + " " + mBeneficiaryRow["lastname"];
				btnContactEdit.Enabled = mBeneficiaryRow != null;
				btnContactSave.Visible = false;
				btnContactAbortEdit.Visible = false;
                btnContactOverformyndaren.Enabled = true;
                btnContactEdit.Enabled = true;
				// Only the controls inside grpBoxContact are locked; SetContactInEditMode unlocks
				// the same group.
				UserUtility.SetTextBoxEnabledStatus(this.grpBoxContact.Controls, false);
                UserUtility.SetComboBoxEnabledStatus(this.grpBoxContact.Controls, false);
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kan inte hämta kontaktinfo: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}

		/// <summary>
		/// Unlocks the contact group and swaps the buttons so that only save or abort can end the
		/// edit. Authority and edit stay off until UpdateContactData runs again.
		/// </summary>
		private void SetContactInEditMode()
		{
			UserUtility.SetTextBoxEnabledStatus(this.grpBoxContact.Controls, true);
            UserUtility.SetComboBoxEnabledStatus(this.grpBoxContact.Controls, true);
			this.txtBenificiaryFirstName.Focus();
			btnContactSave.Visible = true;
			btnContactAbortEdit.Visible = true;
            btnContactOverformyndaren.Enabled = false;
            btnContactEdit.Enabled = false;
		}

		/// <summary>
		/// Writes the contact controls into mBeneficiaryRow and saves it through
		/// mBeneficiaryBusiness. The two branches differ only by the confirmation. If the user
		/// answers No nothing is written, and the UpdateContactData call at the end refills the
		/// controls from the row either way, which drops the typed values.
		/// </summary>
		private void EditContactData()
		{
			if (mBusinessManager.ConfirmOnEdit())
			{
                RadMessageBox.SetThemeName("Desert");
				DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ändra:\r\n\r\nhuvudmannens kontaktinformation?","Kontaktinformation", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
				if (confirmResult == DialogResult.Yes)
				{
					try
					{
						// If ReadControls or EndEdit throws, CancelEdit in the catch puts back the
						// row values from before BeginEdit.
						mBeneficiaryRow.BeginEdit();
						UserUtility.ReadControls(this.grpBoxContact.Controls, mBeneficiaryRow);
                        // The two type combos are read by their text, separately from
                        // ReadControls.
                        mBeneficiaryRow["trusteetype"] = this.cboTrusteetype.Text;
                        mBeneficiaryRow["benificiarytype"] = this.cboBenificiaryType.Text;
						mBeneficiaryRow.EndEdit();
						mBeneficiaryBusiness.UpdateBeneficiary(mBeneficiaryRow);
						// When this form was opened with ShowDialog, setting DialogResult closes
						// it with OK.
						this.DialogResult = DialogResult.OK;
					}
					catch(Exception ex)
					{
						mBeneficiaryRow.CancelEdit();
                        RadMessageBox.SetThemeName("Desert");
                        RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
					}
				}
			}
			else
			{
				try
				{
					mBeneficiaryRow.BeginEdit();
					UserUtility.ReadControls(this.grpBoxContact.Controls, mBeneficiaryRow);
				    mBeneficiaryRow["trusteetype"] = this.cboTrusteetype.Text;
				    mBeneficiaryRow["benificiarytype"] = this.cboBenificiaryType.Text;
					mBeneficiaryRow.EndEdit();
					mBeneficiaryBusiness.UpdateBeneficiary(mBeneficiaryRow);
					this.DialogResult = DialogResult.OK;
				}
				catch(Exception ex)
				{
					mBeneficiaryRow.CancelEdit();
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
				}
			}
			// Back to view mode with the row's current values, whether the save ran, failed or was
			// declined.
			UpdateContactData();
		}
		
		/// <summary>
		/// With mYear 0 the year controls are disabled and the label asking for a year to be
		/// created is shown; with a year they are enabled and the label is hidden.
		/// </summary>
		private void SetYearControlsEnabledStatus()
		{
			bool state = false;
			this.mustCreateYearLabel.Visible = true;
			if (mYear > 0)
			{
				state = true;
				this.mustCreateYearLabel.Visible = false;
			}

            this.cboSelectedYear.Enabled = state;
            this.yearPanelstartdayDateTimePicker.Enabled = state;
            this.yearPanelEndDateTimePicker.Enabled = state;
			this.btnDeletePeriod.Enabled = state;
			// The edit button is always turned off here; only a change in one of the two year date
			// pickers turns it on again.
			btnYearEdit.Enabled = false;
		}
		
		/// <summary>
		/// Reloads the year list only while mYearsBusiness is null. Every caller in this form sets
		/// it to null first when it wants a reload. The most recent year then becomes mYear; with
		/// no years at all, the user is offered the create dialog.
		/// </summary>
		private void UpdateYearsData()
		{
            // The period combo is cleared before the load; FillComboBox refills it only when years
            // exist.
            this.cboSelectedYear.Items.Clear();

			try
			{
				bool noYearsFound = false;

				if (mYearsBusiness == null)
				{
					// Years are keyed by the beneficiary only.
					this.mYearsBusiness = mBusinessManager.GetYears(mBeneficiaryId);
					if (mYearsBusiness.YearCount == 0)
						noYearsFound = true;
					else
					{
						// mYear takes the most recent year, even right after CreateYear has set it
						// to the year just made.
						this.mYear = mYearsBusiness.MostRecentYear;
					    // Both year combos get the same list in the same order. YearChanged and
					    // printYearComboBox_SelectedIndexChanged rely on this when they copy a
					    // SelectedIndex from one combo to the other.
					    UserUtility.FillComboBox(this.cboPrintYearSelectYear, true, mYearsBusiness.Years, this.mYear);
						UserUtility.FillComboBox(this.cboSelectedYear, true, mYearsBusiness.Years, this.mYear);
						UpdateYearButtonsAndLabels();
					}
				}

				if (noYearsFound)
				{
					// Initialize runs from the Load handler, before the form is on screen. Showing
					// it and pumping messages lets it paint behind the question.
					this.Visible = true;
					Application.DoEvents();

				    RadMessageBox.SetThemeName("Desert");
				    DialogResult createResult = RadMessageBox.Show(this, "Innan du kan lägga in data för ett år måste du skapa en redovisningsperiod. Vill du göra detta nu?\r\n\r\nDu kan göra det vid ett senare tillfälle genom att trycka på Skapa-knappen i Redovisning period.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.YesNo, RadMessageIcon.Question);
					if (createResult == DialogResult.Yes)
					{
						// CreateYear clears mYearsBusiness and calls back into this method, which
						// then finds the new year and fills both combos.
						this.CreateYear();
						this.UpdateYearButtonsAndLabels();
					}
				}

			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta info om period år: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// The order matters: wide limits first, then the year row loaded into the panel, then the
		/// limits for that year, then the enabled state. Loading values while the old year's limits
		/// still apply could be refused by the pickers.
		/// </summary>
		private void UpdateYearButtonsAndLabels()
		{
			ResetMinAndMaxDate();
			if (mYear > 0)
			{
				UserUtility.FillControls(this.pnlSectionYear.Controls, mYearsBusiness.GetYear(mYear), mYear);
				SetMinAndMaxDate();
			}
			// Runs last so the edit button ends disabled, even if loading the pickers has raised
			// their ValueChanged handlers.
			SetYearControlsEnabledStatus();
		}

		/// <summary>
		/// Opens the create dialog. On OK the year cache is dropped and reloaded, and YearChanged
		/// then reacts to whatever year the period combo now shows. On cancel nothing changes.
		/// </summary>
		private void CreateYear()
		{
			var yearCreateForm = new YearCreateForm(mBusinessManager, mBeneficiaryId);
			if (yearCreateForm.ShowDialog(this) == DialogResult.OK)
			{
				// Clearing the cache is what makes UpdateYearsData read the years again.
				this.mYearsBusiness = null;
				this.mYear = yearCreateForm.Year;
				this.UpdateYearsData();
				YearChanged();
			}
		}
		
		/// <summary>
		/// Asks every time, whatever ConfirmOnEdit says, then deletes mYear. mYear is set to 0 and
		/// the controls are disabled before the reload. If the last year was deleted the panel
		/// stays disabled and the create prompt appears again; otherwise UpdateYearsData selects
		/// the most recent remaining year.
		/// </summary>
		private void DeleteYear()
		{
			try
			{
			    RadMessageBox.SetThemeName("Desert");
				DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ta bort markerad period?\r\n\r\nMarkerad period: År " + mYear,"Bekräftelse",
                                                 MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                 MessageBoxDefaultButton.Button2);
				if (confirmResult == DialogResult.Yes)
				{
					mYearsBusiness.DeleteYear(mYear);
					// mYear is cleared before the reload so that SetYearControlsEnabledStatus sees
					// no year.
					mYear = 0;
					this.mYearsBusiness = null;
					SetYearControlsEnabledStatus();
					UpdateYearsData();
					YearChanged();
				}
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort period: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Saves the dates from radGroupYear into the year row. Both branches then read mYear back
		/// from the row's year column and reload the year list, which sets mYear to the most recent
		/// year again.
		/// </summary>
		private void UpdateYear()
		{
			if (mYear <= 0)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Ingen period vald.\r\n\r\n", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
				return;
			}
			// Fetched outside the try, so the catch can call CancelEdit on it.
			DataRow yearRow = this.mYearsBusiness.GetYear(mYear);
			
			try
			{
				if (mBusinessManager.ConfirmOnEdit())
				{
                    RadMessageBox.SetThemeName("Desert");
					DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill uppdatera perioden?\r\n\r\nMarkerad period: År " + mYear,"Bekräftelse",
                                                     MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                     MessageBoxDefaultButton.Button2);
					if (confirmResult == DialogResult.Yes)
					{
						yearRow.BeginEdit();
						// Only radGroupYear is read, with mYear passed along to ReadControls.
						UserUtility.ReadControls(this.radGroupYear.Controls, yearRow, mYear);
						yearRow.EndEdit();
						mYearsBusiness.UpdateYear(yearRow);
						// The row's year column is read after the update, before the cache is
						// dropped.
						mYear = Convert.ToInt32(yearRow["year"]);
						this.mYearsBusiness = null;
						UpdateYearsData();
					}
				}
				else
				{
					yearRow.BeginEdit();
					UserUtility.ReadControls(this.radGroupYear.Controls, yearRow, mYear);
					yearRow.EndEdit();
					mYearsBusiness.UpdateYear(yearRow);
					mYear = Convert.ToInt32(yearRow["year"]);
					this.mYearsBusiness = null;
					UpdateYearsData();
				}
			}
			catch (Exception ex)
			{
				yearRow.CancelEdit();
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte uppdatera årsräkningen " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}

		/// <summary>
		/// Reacts to a new year in the period combo by clearing every year-bound cache. Example:
		/// after loading, previousYear is 0, so the first call only records the year. Picking
		/// another year later clears the nine year-bound caches, refreshes the year panel, moves
		/// the print combo to the same index and tells the user the new year.
		/// </summary>
		private void YearChanged()
		{
			// Empty text means nothing is selected, and then mYear is left alone. Otherwise the
			// text must be a whole number for Convert.ToInt32.
			if (this.cboSelectedYear.SelectedText.Length > 0)
			{
				// A value of 0 or less does not replace mYear, but the comparison below still runs
				// with the old mYear.
				if (Convert.ToInt32(this.cboSelectedYear.SelectedText) > 0)
					mYear = Convert.ToInt32(this.cboSelectedYear.SelectedText);
				if (mYear != previousYear)
				{
					// Contact, dependants and years are not cleared, since they do not depend on
					// the year.
					if (previousYear != 0)
					{
						previousYear = mYear;
						mMonetaryBusiness = null;
						mAssetBusiness = null;
						mDebtBusiness = null;
						mAnnualNoteBusiness = null;
						mIncomeBusiness = null;
						mExpenseBusiness = null;
						mDiariumsBusiness = null;
                        mDrivelogsBusiness = null;
                        mAttachmentsBusiness = null;
						UpdateYearButtonsAndLabels();
						// Both combos hold the same year list, so the same index means the same
						// year. The print combo's handler then finds printYear equal to mYear and
						// does not set this combo back.
						cboPrintYearSelectYear.SelectedIndex = cboSelectedYear.SelectedIndex;
                        RadMessageBox.SetThemeName("Desert");
                        RadMessageBox.Show(this, "Aktuell period för huvudman " + this.txtBenificiaryFirstName.Text + " " + this.txtBenificiaryLastName.Text + " är nu år " + mYear + ".", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
					}
					else
						previousYear = mYear;
				}
			}
		}
		
		/// <summary>
		/// The first call loads the accounts for mYear. Later calls reuse that object but drop the
		/// income and expense caches, so those sections reload on their next visit.
		/// UpdateIncomeData and UpdateExpenseData do the reverse, clearing this cache when they
		/// refresh.
		/// </summary>
		private void UpdateMonetaryData()
		{
			try
			{
				if (mMonetaryBusiness == null) mMonetaryBusiness = mBusinessManager.GetMonetaryAccounts(mBeneficiaryId, mYear);
                else
                {
                    // Update any age changes from monetary into income and expense views...
                    mIncomeBusiness = null;
                    mExpenseBusiness = null;
                }

                UserUtility.FillListView(monetaryListView, mMonetaryBusiness.Accounts);
				// The total comes from BusinessManager, not from the listed rows. Its sign is
				// dropped and it is divided by 100 before currency formatting with the current
				// culture.
				lblMonetaryTotal.Text = string.Format("Summa bankmedel/kontanter vid periodens slut: {0:C}", System.Math.Abs(mBusinessManager.GetAccountsEndingbalance(AccountType.Monetary, mBeneficiaryId, mYear)) / 100);
				UpdateMonetaryButtons();
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta info om likvida tillgångar: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Transactions act on the selected account too, so that button also follows the selection.
		/// </summary>
		private void UpdateMonetaryButtons()
		{
			bool state = this.monetaryListView.SelectedItems.Count > 0;
			this.btnMonetaryEdit.Enabled = state;
			this.btnMonetaryDelete.Enabled = state;
			this.btnMonetaryTransactions.Enabled = state;
		}
		
		/// <summary>
		/// Same confirm-or-delete pattern as DeleteDependant. The refill afterwards also clears the
		/// income and expense caches, since the monetary cache is loaded at this point.
		/// </summary>
		private void DeleteMonetaryAccount()
		{
			try
			{
				if (mBusinessManager.ConfirmOnEdit())
				{
                    RadMessageBox.SetThemeName("Desert");
					DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ta bort markerat konto?\r\n\r\nMarkerat konto: " + UserUtility.GetSelectedRowText(this.monetaryListView, "name"),"Bekräftelse",
                                                     MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                     MessageBoxDefaultButton.Button2);
					if (confirmResult == DialogResult.Yes)
					{
						var currentRow = UserUtility.GetSelectedRow(this.monetaryListView);
						mMonetaryBusiness.DeleteAccount(currentRow);
						UpdateMonetaryData();
					}
				}
				else
				{
					var currentRow = UserUtility.GetSelectedRow(this.monetaryListView);
					mMonetaryBusiness.DeleteAccount(currentRow);
					UpdateMonetaryData();
				}
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort konto: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Loads the asset accounts for mYear once. Unlike the monetary refresh, refreshing here
		/// clears no other cache.
		/// </summary>
		private void UpdateAssetData()
		{
			try
			{
				if (mAssetBusiness == null) mAssetBusiness = mBusinessManager.GetAssetAccounts(mBeneficiaryId, mYear);
				UserUtility.FillListView(this.assetListView, mAssetBusiness.Accounts);
				// Same total rule as the monetary section, for AccountType.Asset: absolute value
				// divided by 100, then currency formatting.
				lblAssetsTotal.Text = string.Format("Summa fastigheter/värdepapper vid periodens slut: {0:C}", System.Math.Abs(mBusinessManager.GetAccountsEndingbalance(AccountType.Asset, mBeneficiaryId, mYear)) / 100);
				UpdateAssetButtons();
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta info om tillgångar: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// The equity button also needs a selected asset, since AssetEquityForm gets that row.
		/// </summary>
		private void UpdateAssetButtons()
		{
			var state = this.assetListView.SelectedItems.Count > 0;
			this.btnAssetEdit.Enabled = state;
			this.btnAssetDelete.Enabled = state;
			this.btnAssetEquity.Enabled = state;
		}
		
		/// <summary>
		/// Same confirm-or-delete pattern as DeleteDependant, on the asset list.
		/// </summary>
		private void DeleteAssetAccount()
		{
			try
			{
				if (mBusinessManager.ConfirmOnEdit())
				{
                    RadMessageBox.SetThemeName("Desert");
					DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ta bort markerad tillgång?\r\n\r\nMarkerat tillgång: " + UserUtility.GetSelectedRowText(this.assetListView, "name"),"Bekräftelse",
                                                     MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                     MessageBoxDefaultButton.Button2);
					if (confirmResult == DialogResult.Yes)
					{
						var currentRow = UserUtility.GetSelectedRow(this.assetListView);
						mAssetBusiness.DeleteAccount(currentRow);
						UpdateAssetData();
					}
				}
				else
				{
					var currentRow = UserUtility.GetSelectedRow(this.assetListView);
					mAssetBusiness.DeleteAccount(currentRow);
					UpdateAssetData();
				}
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort tillgång: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Loads the debt accounts for mYear once; the total is computed with the same rule as
		/// monetary and asset.
		/// </summary>
		private void UpdateDebtData()
		{
			try
			{
				if (mDebtBusiness == null) mDebtBusiness = mBusinessManager.GetDebtAccounts(mBeneficiaryId, mYear);
				UserUtility.FillListView(debtListView, mDebtBusiness.Accounts);
				lblDebtTotal.Text = string.Format("Summa skulder vid periodens slut: {0:C}", System.Math.Abs(mBusinessManager.GetAccountsEndingbalance(AccountType.Debt, mBeneficiaryId, mYear)) / 100);
				UpdateDebtButtons();
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta info om skulder: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Edit and delete need a selected debt row.
		/// </summary>
		private void UpdateDebtButtons()
		{
			bool state = debtListView.SelectedItems.Count > 0;
			this.btnEditDebt.Enabled = state;
			this.btnDeleteDebt.Enabled = state;
		}
		
		/// <summary>
		/// Same confirm-or-delete pattern as DeleteDependant, on the debt list.
		/// </summary>
		private void DeleteDebtAccount()
		{
			try
			{
				if (mBusinessManager.ConfirmOnEdit())
				{
                    RadMessageBox.SetThemeName("Desert");
					DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ta bort markerad skuld?\r\n\r\nMarkerad skuld: " + UserUtility.GetSelectedRowText(this.debtListView, "name"),"Bekräftelse",
                                                     MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                     MessageBoxDefaultButton.Button2);
					if (confirmResult == DialogResult.Yes)
					{
						var currentRow = UserUtility.GetSelectedRow(this.debtListView);
						mDebtBusiness.DeleteAccount(currentRow);
						UpdateDebtData();
					}
				}
				else
				{
					var currentRow = UserUtility.GetSelectedRow(this.debtListView);
					mDebtBusiness.DeleteAccount(currentRow);
					UpdateDebtData();
				}
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort skuld: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// When the income cache is already loaded, this is a refresh after a change, and it drops
		/// mMonetaryBusiness so account balances are read again on the next monetary visit.
		/// Example: deleting an income calls this with the cache set, so the monetary cache is
		/// cleared.
		/// </summary>
		private void UpdateIncomeData()
		{
			try
			{
				if (mIncomeBusiness == null) mIncomeBusiness = mBusinessManager.GetIncome(mBeneficiaryId, mYear);
				else
				{
					mMonetaryBusiness = null;
				}

                // The same FillListView overload serves incomes and expenses; incomes pass 1 here
                // and expenses pass -1.
                UserUtility.FillListView(this.incomeListView, mIncomeBusiness.AccountTransactions, mYear,1);
				// The total sums column 2 of the rows now in the list, so it follows whatever
				// FillListView put there rather than a separate query.
				lblIncomesTotal.Text = string.Format("Summa inkomster vid periodens slut: {0:C}", UserUtility.GetColumnSum(this.incomeListView, 2));
				UpdateIncomeButtons();
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta info om inkomster: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		private void UpdateIncomeButtons()
		{
			var state = this.incomeListView.SelectedItems.Count > 0;
			this.btnIncomeEdit.Enabled = state;
			this.btnIncomeDelete.Enabled = state;
		}
		
		/// <summary>
		/// Same confirm-or-delete pattern as DeleteDependant. The refill afterwards also clears the
		/// monetary cache.
		/// </summary>
		private void DeleteIncome()
		{
			try
			{
				if (mBusinessManager.ConfirmOnEdit())
				{
                    RadMessageBox.SetThemeName("Desert");
					DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ta bort markerad inkomst?\r\n\r\nMarkerad inkomst: " + UserUtility.GetSelectedRowText(this.incomeListView, "name"),"Bekräftelse",
                                                     MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                     MessageBoxDefaultButton.Button2);
					if (confirmResult == DialogResult.Yes)
					{
						var currentRow = UserUtility.GetSelectedRow(this.incomeListView);
						mIncomeBusiness.DeleteTransaction(currentRow);
						UpdateIncomeData();
					}
				}
				else
				{
					var currentRow = UserUtility.GetSelectedRow(this.incomeListView);
					mIncomeBusiness.DeleteTransaction(currentRow);
					UpdateIncomeData();
				}

			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort inkomst: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Mirrors UpdateIncomeData: a refresh with the cache loaded clears the monetary cache.
		/// </summary>
		private void UpdateExpenseData()
		{
			try
			{
				if (mExpenseBusiness == null) mExpenseBusiness = mBusinessManager.GetExpense(mBeneficiaryId, mYear);
                else
                {
                    // Update any information from withdrawal into monetari data view...
                    mMonetaryBusiness = null;
                }
				
				// -1 here against 1 for incomes; the total below again sums column 2 of the listed
				// rows.
				UserUtility.FillListView(this.expenseListView, mExpenseBusiness.AccountTransactions, mYear, -1);
				lblExpensesTotal.Text = string.Format("Summa utgifter vid periodens slut: {0:C}", UserUtility.GetColumnSum(this.expenseListView, 2));
				UpdateExpenseButtons();
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta info om utgifter: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		/// <summary>
		/// Edit and delete need a selected expense row.
		/// </summary>
		private void UpdateExpenseButtons()
		{
			bool state = this.expenseListView.SelectedItems.Count > 0;
			this.btnExpenseEdit.Enabled = state;
			this.btnExpenseDelete.Enabled = state;
		}
		
		/// <summary>
		/// Same confirm-or-delete pattern as DeleteDependant. The refill afterwards also clears the
		/// monetary cache.
		/// </summary>
		private void DeleteExpense()
		{
			try
			{
				if (mBusinessManager.ConfirmOnEdit())
				{
                    RadMessageBox.SetThemeName("Desert");
					DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ta bort markerad utgift?\r\n\r\nMarkerad utgift: " + UserUtility.GetSelectedRowText(this.expenseListView, "name"),"Bekräftelse",
                                                     MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                     MessageBoxDefaultButton.Button2);
					if (confirmResult == DialogResult.Yes)
					{
						var currentRow = UserUtility.GetSelectedRow(this.expenseListView);
						mExpenseBusiness.DeleteTransaction(currentRow);
						this.UpdateExpenseData();
					}
				}
				else
				{
					var currentRow = UserUtility.GetSelectedRow(this.expenseListView);
					mExpenseBusiness.DeleteTransaction(currentRow);
					this.UpdateExpenseData();
				}
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort utgift: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Loads the note for mYear once, fills the group and returns it to read-only view mode.
		/// Like UpdateContactData, it also discards unsaved text.
		/// </summary>
		private void UpdateAnnualNoteData()
		{
			try
			{
				if (mAnnualNoteBusiness == null) mAnnualNoteBusiness = mBusinessManager.GetAnnualNote(mBeneficiaryId, mYear);
				mAnnualNoteRow = mAnnualNoteBusiness.Data;
				UserUtility.FillControls(this.radGroupAnnualNote.Controls, mAnnualNoteRow);
				
				this.btnEditAnnualNote.Visible = true;
				this.btnSaveAnnualNote.Visible = false;
				UserUtility.SetTextBoxEnabledStatus(this.radGroupAnnualNote.Controls, false);
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte uppdatera övriga upplysningar: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}

		/// <summary>
		/// Unlocks the note's text boxes and shows save in place of edit.
		/// </summary>
		private void SetAnnualNoteInEditMode()
		{
			UserUtility.SetTextBoxEnabledStatus(this.radGroupAnnualNote.Controls, true);
			this.btnSaveAnnualNote.Visible = true;
			this.btnEditAnnualNote.Visible = false;
		}

		/// <summary>
		/// Same flow as EditContactData: optional confirmation, then the row is edited in place and
		/// saved, with CancelEdit if reading or ending the edit throws. Answering No writes
		/// nothing.
		/// </summary>
		private void EditAnnualNote()
		{
			if (mBusinessManager.ConfirmOnEdit())
			{
                RadMessageBox.SetThemeName("Desert");
				DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ändra:\r\n\r\nÖvriga upplysningar?","Övriga upplysningar", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
				if (confirmResult == DialogResult.Yes)
				{
					try
					{
						mAnnualNoteRow.BeginEdit();
						UserUtility.ReadControls(this.radGroupAnnualNote.Controls, mAnnualNoteRow);
						mAnnualNoteRow.EndEdit();
						mAnnualNoteBusiness.UpdateAnnualNote(mAnnualNoteRow);
						this.DialogResult = DialogResult.OK;
					}
					catch(Exception ex)
					{
						mAnnualNoteRow.CancelEdit();
                        RadMessageBox.SetThemeName("Desert");
                        RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
					}
				}
			}
			else
			{
				try
				{
					mAnnualNoteRow.BeginEdit();
					UserUtility.ReadControls(this.radGroupAnnualNote.Controls, mAnnualNoteRow);
					mAnnualNoteRow.EndEdit();
					mAnnualNoteBusiness.UpdateAnnualNote(mAnnualNoteRow);
					this.DialogResult = DialogResult.OK;
				}
				catch(Exception ex)
				{
					mAnnualNoteRow.CancelEdit();
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kunde inte lagra data: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
				}
			}
			// Returns to view mode with the row's current text in every case.
			UpdateAnnualNoteData();
		}

		/// <summary>
		/// Attachments are keyed by beneficiary and year, and several dialogs elsewhere in this
		/// form are followed by a call here to refill the list.
		/// </summary>
		private void UpdateAttachmentData()
		{
			try
			{
				if (mAttachmentsBusiness == null) mAttachmentsBusiness = mBusinessManager.GetAttachments(mBeneficiaryId, mYear);
				UserUtility.FillListView(this.attachmentListView, mAttachmentsBusiness.Attachments);
				UpdateAttachmentButtons();
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta info om bilagor: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Same confirm-or-delete pattern as DeleteDependant, on the attachment list.
		/// </summary>
		private void DeleteAttachment()
		{
			try
			{
				if (mBusinessManager.ConfirmOnEdit())
				{
                    RadMessageBox.SetThemeName("Desert");
					DialogResult confirmResult = RadMessageBox.Show(this,"Är du säker på att du vill ta bort markerad bilaga?\r\n\r\nMarkerat bilaga: " +
                                                     UserUtility.GetSelectedRowText(this.attachmentListView, "name"),"Bekräftelse",
                                                     MessageBoxButtons.YesNo, RadMessageIcon.Exclamation,
                                                     MessageBoxDefaultButton.Button2);
					if (confirmResult == DialogResult.Yes)
					{
						var currentRow = UserUtility.GetSelectedRow(this.attachmentListView);
						mAttachmentsBusiness.DeleteAttachment(currentRow);
						UpdateAttachmentData();
					}
				}
				else
				{
					var currentRow = UserUtility.GetSelectedRow(this.attachmentListView);
					mAttachmentsBusiness.DeleteAttachment(currentRow);
					UpdateAttachmentData();
				}
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show(this, "Kunde inte ta bort bilaga: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
		}
		
		/// <summary>
		/// Edit and delete need a selected attachment row.
		/// </summary>
		private void UpdateAttachmentButtons()
		{
			var state = this.attachmentListView.SelectedItems.Count > 0;
			this.btnAttachmentEdit.Enabled = state;
			this.btnAttachmentDelete.Enabled = state;
		}

		/// <summary>
		/// Only the two annual reports use this choice; every other report passes "standard".
		/// </summary>
		private string GetReportName()
		{
			return this.radioPrintKontantmetoden.IsChecked ? "standard" : "standard2";
		}
		
		/// <summary>
		/// Drops the print business so each print builds a fresh one for its own range.
		/// </summary>
		private void CleanUpAfterPrint()
		{
			mPrintBusiness = null;
		}
		
		/// <summary>
		/// Creates the viewer for one report type from mPrintBusiness, which the caller must have
		/// built for the wanted range. Types not listed give null; the print handlers in this form
		/// pass only listed types.
		/// </summary>
		private ReportViewerForm InitReport(ReportType pTypeOfReport)
		{
			int selectedRow;

			switch (pTypeOfReport)
			{
				case ReportType.AnnualReport:
					return new ReportViewerForm(mPrintBusiness.GetYearReport(GetReportName(),ReportType.AnnualReport));
				case ReportType.FullAnnualReport:
					return new ReportViewerForm(mPrintBusiness.GetYearReport(GetReportName(),ReportType.FullAnnualReport));
                case ReportType.AssetReport:
					return new ReportViewerForm(mPrintBusiness.GetAssetReport("standard",ReportType.AssetReport));
				case ReportType.Attachments:
					return new ReportViewerForm(mPrintBusiness.GetAttachmentReport("standard",ReportType.Attachments));
				case ReportType.Dependants:
					return new ReportViewerForm(mPrintBusiness.GetDependantReport("standard", ReportType.Dependants));
				case ReportType.AccountSpecification:
					return new ReportViewerForm(mPrintBusiness.GetAccountSpecificationReport("standard", ReportType.AccountSpecification));
				case ReportType.AccountBookAccount:
					return new ReportViewerForm(mPrintBusiness.GetAccountSpecificationReport("standard", ReportType.AccountBookAccount));
				case ReportType.AccountSpecificationAll:
					return new ReportViewerForm(mPrintBusiness.GetAccountSpecificationReport("standard", ReportType.AccountSpecificationAll));
				// The account book also needs an account: the combo's choice is matched against
				// mAccountRows (column 0), and the result goes to the report as the account
				// argument.
				case ReportType.AccountBook:
					selectedRow = UserUtility.GetSelectedRow(this.cboPrintAccountBookAccounts, mAccountRows, 0);
					return new ReportViewerForm(mPrintBusiness.GetAccountBookReport("standard", ReportType.AccountBook, selectedRow));
				case ReportType.Diarium:
					return new ReportViewerForm(mPrintBusiness.GetDiariumReport("standard", ReportType.Diarium));
				case ReportType.Drivelog:
					return new ReportViewerForm(mPrintBusiness.GetDrivelogReport("standard", ReportType.Drivelog));
                // The two year summaries share one report method and differ by a text argument
                // instead of a ReportType.
                case ReportType.YearSummaryIncomes:
                    return new ReportViewerForm(mPrintBusiness.GetYearSummaryAccountReport("standard", "inkomster"));
                case ReportType.YearSummaryExpenses:
                    return new ReportViewerForm(mPrintBusiness.GetYearSummaryAccountReport("standard", "utgifter"));
				// Unlisted report types give null.
				default:
					return null;
			}
		}
		
		/// <summary>
		/// With pYearPrint set, the range is the whole of mYear, from day 1 to CalenderUtility's
		/// last day. With false, the range already in mFromDay and mToDay is kept. Either way a new
		/// print business replaces any earlier one.
		/// </summary>
		private void UpdatePrintPeriod(bool pYearPrint)
		{
			if (pYearPrint)
			{
				mFromDay = 1;
				mToDay = CalenderUtility.GetLastDayInYear(mYear);
			}
			mPrintBusiness = mBusinessManager.GetPrint(mBeneficiaryId, mYear, mFromDay, mToDay);
		}
		
		/// <summary>
		/// Gives 1 for incomes, 2 for expenses, 3 for all, and 0 if no radio is checked; both
		/// callers switch on these numbers.
		/// </summary>
		private int GetTypeOfAccountToPrint()
		{
			if (this.radioPrintIncomes.IsChecked)
			    return 1;
            if (this.radioPrintExpenses.IsChecked)
			    return 2;
            if (this.radioPrintAll.IsChecked)
			    return 3;
			return 0;
		}
		
		/// <summary>
		/// Resets the specification panel each time it is shown. Incomes are preselected, and the
		/// pickers are loaded from the year row under wide limits and then narrowed to mYear, as in
		/// UpdateYearButtonsAndLabels.
		/// </summary>
		private void UpdatePrintAccountSpecification()
		{
			bool stateEnabled = mYear > 0;
			this.btnPrintAccountSpecification.Enabled = stateEnabled;
			// radioPrintIncomes_ToggleStateChanged fills the income account combo when this radio
			// becomes checked.
			this.radioPrintIncomes.IsChecked = true;
			this.ResetMinAndMaxDate();
			// mYearsBusiness is loaded here, because UpdateSectionSelection reaches this panel
			// only when mYear is set, and mYear is set only after the years have been read.
			UserUtility.FillControls(this.pnlSectionPrintAccountSpecification.Controls, this.mYearsBusiness.GetYear(this.mYear), mYear);
			this.SetMinAndMaxDate();
		}
		
		/// <summary>
		/// Takes the range from the print pickers as day-of-year numbers and builds the print
		/// business for it. It is filtered by the text of the chosen income or expense account, or
		/// left unfiltered for all accounts. With no radio checked it only shows an error and
		/// leaves mPrintBusiness as it was.
		/// </summary>
		private void PreparePrintAccountSpecification()
		{
			// Date drops any time part, and DayOfYear counts from 1, so the first day of the year
			// gives 1.
			this.mFromDay = this.startDatePickerKonto.Value.Date.DayOfYear;
			this.mToDay = this.EndDatePickerKonto.Value.Date.DayOfYear;
			switch (GetTypeOfAccountToPrint())
			{
				case 1:
					this.mPrintBusiness = this.mBusinessManager.GetPrint(this.mBeneficiaryId, this.mYear, this.mFromDay, this.mToDay, UserUtility.GetSelectedRowText(this.cboPrintKontoIncome));
					break;
				case 2:
					this.mPrintBusiness = this.mBusinessManager.GetPrint(this.mBeneficiaryId, this.mYear, this.mFromDay, this.mToDay, UserUtility.GetSelectedRowText(this.cboPrintKontoExpense));
					break;
				case 3:
					this.mPrintBusiness = this.mBusinessManager.GetPrint(this.mBeneficiaryId, this.mYear, this.mFromDay, this.mToDay);
					break;
				// With no radio checked, mPrintBusiness is not set here, so it still holds null
				// from the last CleanUpAfterPrint.
				default:
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Kunde inte skriva ut dokument", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
					break;
			}
		}
		
		/// <summary>
		/// Each account combo is visible only while its own radio is checked.
		/// </summary>
		private void SetDropDownVisibility()
		{
			this.cboPrintKontoIncome.Visible = this.radioPrintIncomes.IsChecked;
			this.cboPrintKontoExpense.Visible = this.radioPrintExpenses.IsChecked;
		}
		
		/// <summary>
		/// Prepares the account book panel on each visit. The month goes back to the first entry,
		/// and the account combo is filled from the year's monetary accounts with the first one
		/// preselected. With no accounts the user is told, and mAccountRows is left empty.
		/// </summary>
		private void UpdatePrintAccountBook()
		{
			bool stateEnabled = mYear > 0;
			this.btnPrintAccountBook.Enabled = stateEnabled;
			// cboPrintAccountBookMonths_SelectedIndexChanged computes mFromDay and mToDay from the
			// month text whenever the selection changes.
			this.cboPrintAccountBookMonths.SelectedIndex = 0;
			try
			{
				if (mMonetaryBusiness == null) mMonetaryBusiness = mBusinessManager.GetMonetaryAccounts(mBeneficiaryId, mYear);
				this.mAccountRows = mMonetaryBusiness.GetMonetaryAccounts;
				// An empty result means no account can be chosen for the book, so the combo is not
				// filled.
				if (this.mAccountRows.Count == 0)
				{
                    RadMessageBox.SetThemeName("Desert");
                    RadMessageBox.Show("Du har inga bankmedel/kontanter registrerade", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Info);
				}
				else
					UserUtility.FillComboBox(cboPrintAccountBookAccounts, true, mAccountRows, mAccountRows[0]["name"].ToString());
			}
			catch (Exception ex)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Kunde inte hämta bankmedel/kontanter: " + ex.Message, SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
			}
			// Runs after the try, so the monetary list is refreshed even if loading failed. With
			// the monetary cache loaded by now, this also clears the income and expense caches.
			UpdateMonetaryData();
		}
		
		private void PreparePrintAccountBook()
		{
			// The chosen month is read into mFromDay and mToDay first, so that the print business
			// is built for that month even when another print has set a whole year since.
			CalenderUtility.GetStartAndEndDayForMonth(mYear, UserUtility.GetSelectedRowText(cboPrintAccountBookMonths), out mFromDay, out mToDay);
			// false keeps the month range read just above instead of the whole year.
			UpdatePrintPeriod(false);
		}

        /// <summary>
        /// Data is loaded first. Then the first node is selected so the contact panel shows, and
        /// then the status strip reads the name that UpdateContactData put into the text boxes.
        /// </summary>
        private void BeneficiaryForm_Load(object sender, EventArgs e)
        {
			this.Initialize();
			this.radTreeView1.ExpandAll();
            this.radTreeView1.SelectedNode = radTreeView1.Nodes[0]; //Contact info selected..!
            // Status item 1 shows the beneficiary's name, taken from the filled contact text
            // boxes.
            this.radStatusStrip1.Items[1].Text = this.txtBenificiaryFirstName.Text + " " + this.txtBenificiaryLastName.Text;
        }

        /// <summary>
        /// Returns focus to the list form this window came from.
        /// </summary>
        private void BeneficiaryForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.beneficiariesForm.Focus();
        }
        
        /// <summary>
        /// Every change of tree selection goes through UpdateSectionSelection.
        /// </summary>
        private void radTreeView1_Selected(object sender, EventArgs e)
        {
            this.UpdateSectionSelection();
        }

        /// <summary>
        /// Cancelling every expand or collapse request keeps the user from folding the tree nodes.
        /// </summary>
        private void radTreeView1_NodeExpandedChanging(object sender, Telerik.WinControls.UI.RadTreeViewCancelEventArgs e)
		{
			e.Cancel = true;
		}

		private void cboSelectedYear_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.YearChanged();
		}

		private void btnNewPeriod_Click(object sender, EventArgs e)
		{
			CreateYear();
		}
        
        /// <summary>
        /// Deleting needs a chosen year; with mYear 0 only an error is shown.
        /// </summary>
        private void btnDeletePeriod_Click(object sender, EventArgs e)
		{
			if (mYear <= 0)
			{
                RadMessageBox.SetThemeName("Desert");
                RadMessageBox.Show("Finns ingen period vald! ", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
			}
			DeleteYear();
		}
        
        private void btnYearEdit_Click(object sender, EventArgs e)
		{
			UpdateYear();
		}

		/// <summary>
		/// Any date change in the year panel enables the edit button that
		/// SetYearControlsEnabledStatus turned off.
		/// </summary>
		private void yearPanelEndDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			btnYearEdit.Enabled = true;
		}
			
		private void yearPanelstartdayDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			btnYearEdit.Enabled = true;
		}

		private void btnContactEdit_Click(object sender, EventArgs e)
		{
			SetContactInEditMode();
		}

		/// <summary>
		/// Saves, then refills and locks the contact panel.
		/// </summary>
		private void btnContactSave_Click(object sender, EventArgs e)
		{
			EditContactData();
			UpdateContactData();
		}

		/// <summary>
		/// Aborting discards input by refilling from mBeneficiaryRow. With confirmation on,
		/// answering No keeps the panel in edit mode with the typed values.
		/// </summary>
		private void btnContactAbortEdit_Click(object sender, EventArgs e)
		{
			if (mBusinessManager.ConfirmOnEdit())
			{
                RadMessageBox.SetThemeName("Desert");
				DialogResult confirmResult = RadMessageBox.Show(this,"Vill du avbryta ändring av:\r\n\r\nhuvudmannens kontaktinformation?","Kontaktinformation", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation, MessageBoxDefaultButton.Button2);
				if (confirmResult == DialogResult.Yes)
				{
					UpdateContactData();
				}
			}
			else
			{
				UpdateContactData();
			}
		}

		/// <summary>
		/// Opens the authority dialog for this beneficiary; its result is not used.
		/// </summary>
		private void btnContactOverformyndaren_Click(object sender, EventArgs e)
		{
			var showAuthorityForm = new AuthorityForm(mBusinessManager, mBeneficiaryId);
			showAuthorityForm.ShowDialog(this);
		}
		
		/// <summary>
		/// Setting Handled to true drops the key, so a character is blocked whenever the helper
		/// returns true. The other phone fields use the same check.
		/// </summary>
		private void txtBenificiaryPhoneDay_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
		}
		
		private void txtBeneficiaryPhoneEvening_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
		}
		
		/// <summary>
		/// Same Handled rule, with the personal-number character check.
		/// </summary>
		private void txtBenificiaryPersonNo_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = ValidationUtility.IsValidSSNFormat(e.KeyChar);
		}
		
		/// <summary>
		/// Same Handled rule: a key is dropped whenever IsNumeric returns true for it.
		/// </summary>
		private void txtBenificiaryPostalCode_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = ValidationUtility.IsNumeric(e.KeyChar);
		}
		
		private void txtBenificiaryPhoneMobile_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = ValidationUtility.IsValidPhoneNumberFormat(e.KeyChar);
		}

		private void btnEditAnnualNote_Click(object sender, EventArgs e)
		{
			this.SetAnnualNoteInEditMode();
		}

		private void btnSaveAnnualNote_Click(object sender, EventArgs e)
		{
			this.EditAnnualNote();
		}

		/// <summary>
		/// The last argument of the account dialog is 0 for a new account; the edit button passes
		/// the selected row there. On OK the list is refreshed and the account reported by the
		/// dialog is selected.
		/// </summary>
		private void btnMonetaryNew_Click(object sender, EventArgs e)
		{
			var monetaryAccountForm = new MonetaryAccountForm(mBusinessManager, mBeneficiaryId, mYear, 0);
			if (monetaryAccountForm.ShowDialog(this) == DialogResult.OK)
			{
				UpdateMonetaryData();
				UserUtility.SelectRow(monetaryListView, monetaryAccountForm.AccountId);
			}
		}

		/// <summary>
		/// Opens the same dialog for the selected account, then refreshes the list and reselects
		/// the account by the id the dialog reports.
		/// </summary>
		private void btnMonetaryEdit_Click(object sender, EventArgs e)
		{
			var currentRow = UserUtility.GetSelectedRow(this.monetaryListView);
			var monetaryAccountForm = new MonetaryAccountForm(mBusinessManager, mBeneficiaryId, mYear, currentRow);
			if (monetaryAccountForm.ShowDialog(this) == DialogResult.OK)
			{
				this.UpdateMonetaryData();
				UserUtility.SelectRow(this.monetaryListView, monetaryAccountForm.AccountId);
			}
		}

		private void btnMonetaryDelete_Click(object sender, EventArgs e)
		{
			this.DeleteMonetaryAccount();
		}

		/// <summary>
		/// The dialog's result is not checked. The monetary and attachment lists are always
		/// refreshed afterwards, and the account that was open is selected again.
		/// </summary>
		private void btnMonetaryTransactions_Click(object sender, EventArgs e)
		{
			var currentRow = UserUtility.GetSelectedRow(this.monetaryListView);
			var showTransactionsForm = new TransactionsForm(mBusinessManager, mBeneficiaryId, mYear, currentRow);
			showTransactionsForm.ShowDialog(this);
			UpdateMonetaryData();
            UpdateAttachmentData();
			UserUtility.SelectRow(this.monetaryListView, currentRow);
		}
		
		private void monetaryListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.UpdateMonetaryButtons();
		}

        /// <summary>
        /// 0 again means a new attachment; on OK the list is refilled and the new attachment
        /// selected.
        /// </summary>
        private void btnAttachmentNew_Click(object sender, EventArgs e)
        {
            var attachmentForm = new AttachmentForm(mBusinessManager, mBeneficiaryId, mYear, 0);
            if (attachmentForm.ShowDialog(this) == DialogResult.OK)
            {
                this.UpdateAttachmentData();
                UserUtility.SelectRow(attachmentListView, attachmentForm.AttachmentId);
            }
        }
           
         /// <summary>
         /// Passes the selected row to the attachment dialog and reselects by the id it reports.
         /// </summary>
         private void btnAttachmentEdit_Click(object sender, EventArgs e)
        {
            var showAttachmentForm = new AttachmentForm(mBusinessManager, mBeneficiaryId, mYear,UserUtility.GetSelectedRow(this.attachmentListView));
            if (showAttachmentForm.ShowDialog(this) == DialogResult.OK)
            {
                this.UpdateAttachmentData();
                UserUtility.SelectRow(attachmentListView, showAttachmentForm.AttachmentId);
            }
        }

        private void btnAttachmentDelete_Click(object sender, EventArgs e)
        {
            this.DeleteAttachment();
        }

        private void attachmentListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAttachmentButtons();
        }

        /// <summary>
        /// Whole-year range, report viewer, dispose, then the print business is dropped. The
        /// dependants, diarium, drive log, asset and year prints use the same four steps.
        /// </summary>
        private void btnPrintAttachments_Click(object sender, EventArgs e)
        {
            UpdatePrintPeriod(true);
			ReportViewerForm reportForm = InitReport(ReportType.Attachments);
			reportForm.ShowDialog(this);
			reportForm.Dispose();
			CleanUpAfterPrint();
        }

		/// <summary>
		/// After a new debt both the debt list and the attachment list are refreshed, and the new
		/// debt account is selected.
		/// </summary>
		private void btnNewDebt_Click(object sender, EventArgs e)
		{
			var debtAccountForm = new DebtAccountForm(mBusinessManager, mBeneficiaryId, mYear, 0);
			if (debtAccountForm.ShowDialog(this) == DialogResult.OK)
			{
				this.UpdateDebtData();
                this.UpdateAttachmentData();
				UserUtility.SelectRow(debtListView, debtAccountForm.AccountId);
			}
		}
		
		private void btnEditDebt_Click(object sender, EventArgs e)
		{
			var debtAccountForm = new DebtAccountForm(mBusinessManager, mBeneficiaryId, mYear, UserUtility.GetSelectedRow(debtListView));
			if (debtAccountForm.ShowDialog(this) == DialogResult.OK)
			{
				this.UpdateDebtData();
				UserUtility.SelectRow(debtListView, debtAccountForm.AccountId);
			}
		}
		
		private void btnDeleteDebt_Click(object sender, EventArgs e)
		{
			this.DeleteDebtAccount();
		}

		private void debtListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.UpdateDebtButtons();
		}

        /// <summary>
        /// A transfer only refreshes the monetary section, which, with that cache loaded, also
        /// drops the income and expense caches.
        /// </summary>
        private void btnTransferNew_Click(object sender, EventArgs e)
        {
            var transferForm = new TransferForm(mBusinessManager, mBeneficiaryId, mYear, 0);
            if (transferForm.ShowDialog(this) == DialogResult.OK)
            {
                this.UpdateMonetaryData();
            }
        }
           
		/// <summary>
		/// After a new asset both the asset list and the attachment list are refreshed, and the new
		/// asset account is selected.
		/// </summary>
		private void btnAssetNew_Click(object sender, EventArgs e)
		{
		    var assetAccountForm = new AssetAccountForm(mBusinessManager, mBeneficiaryId, mYear, 0);
			if (assetAccountForm.ShowDialog(this) == DialogResult.OK)
			{
				UpdateAssetData();
                UpdateAttachmentData();
				UserUtility.SelectRow(assetListView, assetAccountForm.AccountId);
			}
		}
           
		private void btnAssetDelete_Click(object sender, EventArgs e)
		{
			DeleteAssetAccount();
		}
		
		private void btnAssetEdit_Click(object sender, EventArgs e)
		{
			var assetAccountForm = new AssetAccountForm(mBusinessManager, mBeneficiaryId, mYear, UserUtility.GetSelectedRow(assetListView));
			if (assetAccountForm.ShowDialog(this) == DialogResult.OK)
			{
				this.UpdateAssetData();
				UserUtility.SelectRow(assetListView, assetAccountForm.AccountId);
			}
		}
		
		/// <summary>
		/// AssetEquityForm gets 0 and the selected asset row; on OK only the asset list is
		/// refreshed.
		/// </summary>
		private void btnAssetEquity_Click(object sender, EventArgs e)
		{
			var assetEquityForm = new AssetEquityForm(mBusinessManager, mBeneficiaryId, mYear, 0, UserUtility.GetSelectedRow(assetListView));
			if (assetEquityForm.ShowDialog(this) == DialogResult.OK)
			{
				this.UpdateAssetData();
			}
		}
		
		private void assetListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.UpdateAssetButtons();
		}

		/// <summary>
		/// Incomes need a monetary account. If there is none, the user may create one right away.
		/// Declining, cancelling the account dialog, or pressing Cancel at the last prompt ends the
		/// handler without opening the income dialog.
		/// </summary>
		private void btnIncomeNew_Click(object sender, EventArgs e)
		{
            // The monetary cache is loaded if needed, so the list's item count reflects mYear's
            // accounts.
            if (mMonetaryBusiness == null) UpdateMonetaryData();
            if (this.monetaryListView.Items.Count == 0)
			{
                RadMessageBox.SetThemeName("Desert");
				DialogResult confirmResult = RadMessageBox.Show("För att registrera inkomster måste du först ha skapat ett bankkonto. Vill du göra detta nu?\r\n\r\nDu kan också göra det under Bankkonton/Kontanter.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.YesNo, RadMessageIcon.Exclamation);
				if (confirmResult != DialogResult.Yes) return;
                var monetaryAccountForm = new MonetaryAccountForm(mBusinessManager, mBeneficiaryId, mYear, 0);
				if (monetaryAccountForm.ShowDialog(this) != DialogResult.OK) return;
                UpdateMonetaryData();
				UserUtility.SelectRow(monetaryListView, monetaryAccountForm.AccountId);
                RadMessageBox.SetThemeName("Desert");
				confirmResult = RadMessageBox.Show("Du kan nu fortsätta att registrera inkomsten.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OKCancel, RadMessageIcon.Info);
				if (confirmResult == DialogResult.Cancel) return;
			}
			
			var incomeForm = new IncomeForm(mBusinessManager, mBeneficiaryId, mYear,0);
			if (incomeForm.ShowDialog(this) == DialogResult.OK)
			{
				// Only the income list is refreshed; with the income cache loaded, this also drops
				// the monetary cache.
				UpdateIncomeData();
			}
		}
		
		/// <summary>
		/// Opens the income dialog for the selected row and reselects by the transaction id it
		/// reports.
		/// </summary>
		private void btnIncomeEdit_Click(object sender, EventArgs e)
		{
			var incomeForm = new IncomeForm(mBusinessManager, mBeneficiaryId, mYear,UserUtility.GetSelectedRow(incomeListView));
			if (incomeForm.ShowDialog(this) == DialogResult.OK)
			{
				this.UpdateIncomeData();
				UserUtility.SelectRow(incomeListView, incomeForm.TransactionId);
			}
		}
		
		private void btnIncomeDelete_Click(object sender, EventArgs e)
		{
			this.DeleteIncome();
		}

		private void incomeListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.UpdateIncomeButtons();
		}

		/// <summary>
		/// Same monetary-account check as btnIncomeNew_Click, with texts for expenses.
		/// </summary>
		private void btnExpenseNew_Click(object sender, EventArgs e)
		{
            if (mMonetaryBusiness == null) UpdateMonetaryData();
            if (this.monetaryListView.Items.Count == 0)
			{
                RadMessageBox.SetThemeName("Desert");
				DialogResult confirmResult = RadMessageBox.Show("För att registrera utgifter måste du först ha skapat ett bankkonto. Vill du göra detta nu?\r\n\r\nDu kan också göra det under Bankkonton/Kontanter.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.YesNo, RadMessageIcon.Exclamation);
				if (confirmResult != DialogResult.Yes) return;
				var monetaryAccountForm = new MonetaryAccountForm(mBusinessManager, mBeneficiaryId, mYear, 0);
				if (monetaryAccountForm.ShowDialog(this) != DialogResult.OK) return;
                UpdateMonetaryData();
				UserUtility.SelectRow(monetaryListView, monetaryAccountForm.AccountId);

                RadMessageBox.SetThemeName("Desert");
				confirmResult = RadMessageBox.Show("Du kan nu fortsätta att registrera utgiften.", SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OKCancel, RadMessageIcon.Info);
				if (confirmResult == DialogResult.Cancel) return;
			}
			var expenseForm = new ExpenseForm(mBusinessManager, mBeneficiaryId,mYear, 0);
			if (expenseForm.ShowDialog(this) == DialogResult.OK)
			{
				this.UpdateExpenseData();
			}
		}

		/// <summary>
		/// Opens the expense dialog for the selected row and reselects by the transaction id it
		/// reports.
		/// </summary>
		private void btnExpenseEdit_Click(object sender, EventArgs e)
		{
			var expenseForm = new ExpenseForm(mBusinessManager, mBeneficiaryId, mYear, UserUtility.GetSelectedRow(expenseListView));
			if (expenseForm.ShowDialog(this) == DialogResult.OK)
			{
				this.UpdateExpenseData();
				UserUtility.SelectRow(expenseListView, expenseForm.TransactionId);
			}
		}
		
		private void btnExpenseDelete_Click(object sender, EventArgs e)
		{
			DeleteExpense();
		}

		private void expenseListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.UpdateExpenseButtons();
		}

		/// <summary>
		/// radioArsrakning selects the short or the full annual report; both use the report name
		/// from GetReportName.
		/// </summary>
		private void btnPrintYear_Click(object sender, EventArgs e)
		{
			UpdatePrintPeriod(true);
			ReportViewerForm reportForm = this.radioArsrakning.IsChecked ? InitReport(ReportType.AnnualReport) : InitReport(ReportType.FullAnnualReport);
			reportForm.ShowDialog(this);
			reportForm.Dispose();
			CleanUpAfterPrint();
		}

		private void printYearComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A negative index means nothing is selected, and mYear is left alone.
			if (cboPrintYearSelectYear.SelectedIndex >= 0)
			{
				// This sets mYear for the whole form, not only for printing. Another year is also
				// chosen in the period combo, whose YearChanged drops the year-bound caches.
				int printYear = Convert.ToInt32(UserUtility.GetSelectedRowText(cboPrintYearSelectYear));
				// This check also stops a loop: when YearChanged sets this combo's index,
				// printYear already equals mYear.
				if (printYear != mYear)
					cboSelectedYear.SelectedIndex = cboPrintYearSelectYear.SelectedIndex;
				// Assigned after the period combo change, so mYear ends as the print year even
				// though YearChanged also sets it from the period combo's text.
				mYear = printYear;
			}
		}

        /// <summary>
        /// DiariumForm takes the year before the beneficiary id, the reverse of the account
        /// dialogs.
        /// </summary>
        private void btnDiariumNew_Click(object sender, EventArgs e)
        {
            var diariumForm = new DiariumForm(mBusinessManager,mYear, mBeneficiaryId, 0);
            if (diariumForm.ShowDialog(this) == DialogResult.OK)
            {
                this.UpdateDiariumData();
                UserUtility.SelectRow(this.listViewDiarium, diariumForm.DiariumId);
            }
        }
           
         private void btnDiariumEdit_Click(object sender, EventArgs e)
        {
            var showDiariumForm = new DiariumForm(mBusinessManager,mYear, mBeneficiaryId,UserUtility.GetSelectedRow(this.listViewDiarium));
            if (showDiariumForm.ShowDialog(this) == DialogResult.OK)
            {
                this.UpdateDiariumData();
                UserUtility.SelectRow(listViewDiarium, showDiariumForm.DiariumId);
            }
        }

        private void btnDiariumDelete_Click(object sender, EventArgs e)
        {
            this.DeleteDiarium();
        }

        private void listViewDiarium_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateDiariumButtons();
        }

        /// <summary>
        /// DependantForm gets no year, since dependants are loaded by beneficiary only.
        /// </summary>
        private void btnDependantsNew_Click(object sender, EventArgs e)
        {
            var dependantForm = new DependantForm(mBusinessManager,mBeneficiaryId, 0);
            if (dependantForm.ShowDialog(this) == DialogResult.OK)
            {
                this.UpdateDependantsData();
                UserUtility.SelectRow(this.listViewDependants, dependantForm.DependantId);
            }
        }
           
         /// <summary>
         /// Opens the dependant dialog for the selected row and reselects by the id it reports.
         /// </summary>
         private void btnDependantsEdit_Click(object sender, EventArgs e)
        {
            var showDependantForm = new DependantForm(mBusinessManager,mBeneficiaryId, UserUtility.GetSelectedRow(this.listViewDependants));
            if (showDependantForm.ShowDialog(this) == DialogResult.OK)
            {
                this.UpdateDependantsData();
                UserUtility.SelectRow(listViewDependants, showDependantForm.DependantId);
            }
        }

        private void btnDependantsDelete_Click(object sender, EventArgs e)
        {
            this.DeleteDependant();
        }
        
        private void listViewDependants_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateDependantsButtons();
        }
        
		private void btnPrintDependants_Click(object sender, EventArgs e)
		{
			UpdatePrintPeriod(true);
			ReportViewerForm reportForm = InitReport(ReportType.Dependants);
			reportForm.ShowDialog(this);
			reportForm.Dispose();
			CleanUpAfterPrint();
		}

		/// <summary>
		/// PreparePrintAccountBook builds the print business for the chosen month before InitReport
		/// reads the account choice.
		/// </summary>
		private void btnPrintAccountBook_Click(object sender, EventArgs e)
		{
			PreparePrintAccountBook();
			ReportViewerForm reportForm = InitReport(ReportType.AccountBook);
			reportForm.ShowDialog(this);
			reportForm.Dispose();
			CleanUpAfterPrint();
		}
        
        /// <summary>
        /// Whole-year range; radioAccountBookIncomes selects incomes, and anything else prints
        /// expenses.
        /// </summary>
        private void btnPrintYearSummary_Click(object sender, EventArgs e)
        {
            UpdatePrintPeriod(true);
            ReportViewerForm reportForm;
            if (radioAccountBookIncomes.IsChecked)
                reportForm = InitReport(ReportType.YearSummaryIncomes);
            else
                reportForm = InitReport(ReportType.YearSummaryExpenses);
            reportForm.ShowDialog(this);
            reportForm.Dispose();
            CleanUpAfterPrint();
        }

        /// <summary>
        /// The handler runs for both check and uncheck; only the check fills the combo.
        /// </summary>
        private void radioPrintIncomes_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
			if (!this.radioPrintIncomes.IsChecked) return;
            SetDropDownVisibility();
			// Income accounts are fetched for this beneficiary, and the first one is preselected
			// when any exist.
			var incomesBusiness = mBusinessManager.GetIncomesValues(); 
			UserUtility.FillComboBox(cboPrintKontoIncome, true, incomesBusiness.Incomes(mBeneficiaryId), 0);
			if (cboPrintKontoIncome.Items.Count > 0)
				cboPrintKontoIncome.SelectedIndex = 0;
        }

        /// <summary>
        /// Like the income handler, it acts only when its radio becomes checked.
        /// </summary>
        private void radioPrintExpenses_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
			if (!this.radioPrintExpenses.IsChecked) return;
            SetDropDownVisibility();
			// Expense accounts are fetched without a beneficiary id; the first one is preselected
			// when any exist.
			var expensesBusiness = mBusinessManager.GetExpenseValues(); 
			UserUtility.FillComboBox(this.cboPrintKontoExpense, true, expensesBusiness.Expenses(), 0);
			if (cboPrintKontoExpense.Items.Count > 0)
				cboPrintKontoExpense.SelectedIndex = 0;
        }

        /// <summary>
        /// Printing all accounts hides both account combos and shows the warning text in red.
        /// Leaving this option restores the label text, and the other radio's handler shows its own
        /// combo.
        /// </summary>
        private void radioPrintAll_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (this.radioPrintAll.IsChecked)
            {
                this.labelPrint1ChooseAccount.Text = "Alla konton kommer att skrivas ut för vald period";
                this.labelPrint1ChooseAccount.ForeColor = Color.Red;
                cboPrintKontoIncome.Visible = false;
                cboPrintKontoExpense.Visible = false;
            }
            else
                this.labelPrint1ChooseAccount.Text = "&Välj konto:";
        }
        
		/// <summary>
		/// Prepare runs first so mPrintBusiness is set. The same radio check then selects the
		/// report: 1 gives the account specification, 2 gives AccountBookAccount, and anything else
		/// gives the all-accounts report.
		/// </summary>
		private void btnPrintAccountSpecification_Click(object sender, EventArgs e)
		{
			PreparePrintAccountSpecification();
			ReportViewerForm reportForm;
			switch (GetTypeOfAccountToPrint())
			{
				case 1:
					reportForm = InitReport(ReportType.AccountSpecification);
					break;
				case 2:
					reportForm = InitReport(ReportType.AccountBookAccount);
					break;
				default:
					reportForm = InitReport(ReportType.AccountSpecificationAll);
					break;
			}
			reportForm.ShowDialog(this);
			reportForm.Dispose();
			CleanUpAfterPrint();
		}

		/// <summary>
		/// Empty text returns early. Otherwise the month's first and last day-of-year numbers go
		/// into mFromDay and mToDay.
		/// </summary>
		private void cboPrintAccountBookMonths_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cboPrintAccountBookMonths.SelectedText.Length < 1) return;
			CalenderUtility.GetStartAndEndDayForMonth(mYear, cboPrintAccountBookMonths.SelectedText, out mFromDay, out mToDay);
		}

        /// <summary>
        /// DriveLogForm also takes the year before the beneficiary id.
        /// </summary>
        private void btnDrivelogNew_Click(object sender, EventArgs e)
        {
            var driveLogForm = new DriveLogForm(mBusinessManager, mYear, mBeneficiaryId, 0);
            if (driveLogForm.ShowDialog(this) == DialogResult.OK)
            {
                this.UpdateDrivelogData();
                UserUtility.SelectRow(this.listViewDrivelogs, driveLogForm.DrivelogId);
            }
        }
           
         private void btnDrivelogEdit_Click(object sender, EventArgs e)
        {
            var showDriveLogForm = new DriveLogForm(mBusinessManager,mYear, mBeneficiaryId,UserUtility.GetSelectedRow(this.listViewDrivelogs));
            if (showDriveLogForm.ShowDialog(this) == DialogResult.OK)
            {
                this.UpdateDrivelogData();
                UserUtility.SelectRow(listViewDrivelogs, showDriveLogForm.DrivelogId);
            }
        }
        
        private void btnDrivelogDelete_Click(object sender, EventArgs e)
        {
            this.DeleteDrivelog();
        }
        
        private void listViewDrivelogs_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateDrivelogButtons();
        }
        
		/// <summary>
		/// Whole-year diarium report, built and released like the other year prints.
		/// </summary>
		private void btnPrintDiarium_Click(object sender, EventArgs e)
		{
			UpdatePrintPeriod(true);
			ReportViewerForm reportForm = InitReport(ReportType.Diarium);
			reportForm.ShowDialog(this);
			reportForm.Dispose();
			CleanUpAfterPrint();
		}
		
		private void btnPrintDrivelog_Click(object sender, EventArgs e)
		{
			UpdatePrintPeriod(true);
			ReportViewerForm reportForm = InitReport(ReportType.Drivelog);
			reportForm.ShowDialog(this);
			reportForm.Dispose();
			CleanUpAfterPrint();
		}

		/// <summary>
		/// Opens the year description dialog for the range now in the year panel's pickers, passed
		/// as day-of-year numbers.
		/// </summary>
		private void radButton1_Click(object sender, EventArgs e)
		{
            var description = new YearDescriptionForm(mBusinessManager, mBeneficiaryId, mYear, yearPanelstartdayDateTimePicker.Value.Date.DayOfYear, yearPanelEndDateTimePicker.Value.Date.DayOfYear);
			description.ShowDialog(this);
			description.Dispose();
		}

		/// <summary>
		/// Whole-year asset report, built and released like the other year prints.
		/// </summary>
		private void btnOpenAssetReport_Click(object sender, EventArgs e)
		{
			UpdatePrintPeriod(true);
			ReportViewerForm reportForm = InitReport(ReportType.AssetReport);
			reportForm.ShowDialog(this);
			reportForm.Dispose();
			CleanUpAfterPrint();
		}

		private void btnStatusStripClose_Click(object sender, EventArgs e)
		{
		    this.Close();
		}

		#region ColumSorting

		/// <summary>
		/// Each click flips the list's Sorting between ascending and descending and installs a new
		/// sorter for the clicked column. bAscending holds whether the list was ascending before
		/// the flip. Example: when Sorting is not Ascending, the first click gives bAscending false
		/// and Sorting Ascending; the next click gives true and Descending.
		/// </summary>
		private void listViewDrivelogs_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			var sorter = new ListViewSorter {column = e.Column, bAscending = (this.listViewDrivelogs.Sorting == SortOrder.Ascending)};

		    if (sorter.bAscending) this.listViewDrivelogs.Sorting = SortOrder.Descending; else this.listViewDrivelogs.Sorting = SortOrder.Ascending;
			
		    // Assigning ListViewItemSorter makes the list sort again with the new sorter.
		    this.listViewDrivelogs.ListViewItemSorter = sorter;
		}
		
        /// <summary>
        /// Same toggle as for the drive log list.
        /// </summary>
        private void assetListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			var sorter = new ListViewSorter { column = e.Column, bAscending = (this.assetListView.Sorting == SortOrder.Ascending) };
			
			if (sorter.bAscending) this.assetListView.Sorting = SortOrder.Descending; else this.assetListView.Sorting = SortOrder.Ascending;
			
			this.assetListView.ListViewItemSorter = sorter;
		}
        
        /// <summary>
        /// Same toggle as for the drive log list.
        /// </summary>
        private void listViewDependants_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			var sorter = new ListViewSorter { column = e.Column, bAscending = (this.listViewDependants.Sorting == SortOrder.Ascending) };
			
			if (sorter.bAscending) this.listViewDependants.Sorting = SortOrder.Descending; else this.listViewDependants.Sorting = SortOrder.Ascending;
			
			this.listViewDependants.ListViewItemSorter = sorter;
		}
        
        /// <summary>
        /// Same toggle as for the drive log list.
        /// </summary>
        private void listViewDiarium_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			var sorter = new ListViewSorter { column = e.Column, bAscending = (this.listViewDiarium.Sorting == SortOrder.Ascending) };
			
			if (sorter.bAscending) this.listViewDiarium.Sorting = SortOrder.Descending; else this.listViewDiarium.Sorting = SortOrder.Ascending;
			
			this.listViewDiarium.ListViewItemSorter = sorter;
		}
        
        /// <summary>
        /// Same toggle as for the drive log list.
        /// </summary>
        private void expenseListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			var sorter = new ListViewSorter { column = e.Column, bAscending = (this.expenseListView.Sorting == SortOrder.Ascending) };
			
			if (sorter.bAscending) this.expenseListView.Sorting = SortOrder.Descending; else this.expenseListView.Sorting = SortOrder.Ascending;
			
			this.expenseListView.ListViewItemSorter = sorter;
		}
        
        /// <summary>
        /// Same toggle as for the drive log list.
        /// </summary>
        private void attachmentListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			var sorter = new ListViewSorter { column = e.Column, bAscending = (this.attachmentListView.Sorting == SortOrder.Ascending) };
			
			if (sorter.bAscending) this.attachmentListView.Sorting = SortOrder.Descending; else this.attachmentListView.Sorting = SortOrder.Ascending;
			
			this.attachmentListView.ListViewItemSorter = sorter;
		}
        
        /// <summary>
        /// Same toggle as for the drive log list.
        /// </summary>
        private void incomeListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			var sorter = new ListViewSorter { column = e.Column, bAscending = (this.incomeListView.Sorting == SortOrder.Ascending) };
			
			if (sorter.bAscending) this.incomeListView.Sorting = SortOrder.Descending; else this.incomeListView.Sorting = SortOrder.Ascending;
			
			this.incomeListView.ListViewItemSorter = sorter;
		}
        
        /// <summary>
        /// Same toggle as for the drive log list.
        /// </summary>
        private void monetaryListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			var sorter = new ListViewSorter { column = e.Column, bAscending = (this.monetaryListView.Sorting == SortOrder.Ascending) };
			
			if (sorter.bAscending) this.monetaryListView.Sorting = SortOrder.Descending; else this.monetaryListView.Sorting = SortOrder.Ascending;
			
			this.monetaryListView.ListViewItemSorter = sorter;
		}
        
        /// <summary>
        /// Same toggle as for the drive log list.
        /// </summary>
        private void debtListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            var sorter = new ListViewSorter { column = e.Column, bAscending = (this.debtListView.Sorting == SortOrder.Ascending) };

            if (sorter.bAscending) this.debtListView.Sorting = SortOrder.Descending; else this.debtListView.Sorting = SortOrder.Ascending;

            this.debtListView.ListViewItemSorter = sorter;
        }

        #endregion
    }
}
