/*
 * Drives the main window through its private handlers on a fresh data file for each test. Controls
 * and handlers are reached by name through FormDriver. Boxes are answered with Answering and
 * dialogs are filled inside Closing callbacks, and the assertions read the texts these return. The
 * constructor turns edit confirmation off, shows the form and stops both timers, so nothing
 * happens unless a test calls it. The trial test writes to the application's registry key, which
 * outlives the test, and Dispose closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Raltalin.Business;
using Raltalin.Data;
using Raltalin.Dto;
using Raltalin.License;
using Raltalin.UI;
using Raltalin.Utilities;
using Telerik.WinControls.UI;
using Xunit;
using static RaltalinRedovisning.Tests.FormDriver;

namespace RaltalinRedovisning.Tests
{
    /// <summary>The main window, shown on a fresh data file.</summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own newly created data
        /// file and manager.
        /// </summary>
        private readonly DataManager mData = TestData.NewDataFile();
        private readonly BusinessManager mManager;
        private readonly BeneficiariesForm mForm;

        public MainWindowTests()
        {
            mManager = new BusinessManager(mData);
            // Turning confirmonedit off keeps its questions from appearing in tests that do not
            // answer them; ExitIsConfirmedFirst sets it back to True to get the exit question.
            mManager.GetSettingBusiness().UpdateSetting(new ApplicationSettingsDto { SettingName = "confirmonedit", SettingValue = "False" });
            mForm = new BeneficiariesForm(mManager);
            mForm.Show();
            // The timers are stopped right after Show so their ticks never fire on their own; the
            // welcome test calls timerInitialize_Tick directly instead.
            Get<Timer>(mForm, "timerInitialize").Enabled = false;
            Get<Timer>(mForm, "timerCheckUpdates").Enabled = false;
        }

        public void Dispose()
        {
            mForm.Dispose();
        }

        private T Control<T>(string name)
        {
            return Get<T>(mForm, name);
        }

        private void Select(int index)
        {
            RadTreeView tree = Control<RadTreeView>("radTreeViewMenu");
            // Flattens the tree into each root followed by its direct children, so an index counts
            // roots and first-level children only, in that order; deeper nodes are never counted.
            tree.SelectedNode = tree.Nodes.SelectMany(node => new[] { node }.Concat(node.Nodes)).ElementAt(index);
        }

        [Fact]
        public void TheTrialButtonStoresAFourteenDayTrialThatTheLicencePanelShows()
        {
            using (RegistryKey key = RegistryTool.GetApplicationRegistryKey())
            {
                // The stored serial is removed first, so the trial button starts from no licence;
                // false makes the delete do nothing when the value is absent.
                key.DeleteValue("sn", false);
            }
            var license = new LicenseForm();
            List<string> boxes = Answering(() => Call(license, "btnDemo_Click"), DialogResult.OK);

            Assert.Contains("lagrats", boxes[0]);
            using (RegistryKey key = RegistryTool.GetApplicationRegistryKey())
            {
                var serial = (string)key.GetValue("sn");
                // The stored serial must verify against the name stored beside it under org and
                // still have all fourteen days.
                Assert.True(LicenseVerifier.VerifySerialNumber(serial, (string)key.GetValue("org")));
                Assert.Equal(14, LicenseVerifier.GetRemainingTrialDays(serial));
            }
            // The panel is refreshed by hand because the main window was shown before the serial
            // was written.
            Call(mForm, "UpdateLicenseInformation");
            Assert.False(Control<RadButton>("btnDemo").Enabled);
            Assert.Equal("demo", Control<RadTextBox>("txtCustomerNumber").Text);
            Assert.Equal(5, Control<RadTextBox>("sn4TextBox").Text.Length);
        }

        [Fact]
        public void TheWelcomeLeadsToTheTrusteeWhoIsSavedOrLeftAsHeWas()
        {
            // Answering Yes to the welcome question moves the window to the trustee section with
            // its fields editable.
            Answering(() => Call(mForm, "timerInitialize_Tick"), DialogResult.Yes);
            Assert.Same(Control<Panel>("pnlSectionTrustee"), Control<Panel>("mCurrentSectionPanel"));
            Assert.True(Control<RadTextBox>("txtTrusteeFirstName").Enabled);
            Control<RadTextBox>("txtTrusteeFirstName").Text = "Karin";
            Control<RadTextBox>("txtTrusteeLastName").Text = "Lund";
            Call(mForm, "btnTrusteeSave_Click");
            Assert.Equal("Lund", mManager.GetTrustee().Data["lastname"]);
            Assert.Equal("Karin Lund", Control<RadLabelElement>("lblStatusStripBenificiaryName").Text);

            // Editing and then aborting must put the saved first name back in the box and leave
            // the stored trustee unchanged.
            Call(mForm, "btnTrusteeEdit_Click");
            Control<RadTextBox>("txtTrusteeFirstName").Text = "Kerstin";
            Call(mForm, "btnTrusteeAbort_Click");
            Assert.False(Control<RadTextBox>("txtTrusteeFirstName").Enabled);
            Assert.Equal("Karin", Control<RadTextBox>("txtTrusteeFirstName").Text);
            Assert.Equal("Karin", mManager.GetTrustee().Data["firstname"]);
            Assert.True(mManager.GetBeneficiaries().IsTrusteeSetup);
            Assert.Equal(SettingsTool.GetCurrentDbPath(), Control<RadTextBox>("txtCurrentDbPath").Text);
        }

        [Fact]
        public void WardsAreCreatedWithNamesOpenedOnceAndDeleted()
        {
            Call(mForm, "btnCreate_Click");
            // Saving with both name boxes empty is refused with a box asking for first and last
            // name.
            List<string> refused = Answering(() => Call(mForm, "btnBenificiarySave_Click"), DialogResult.OK);
            Assert.Contains("för och efternamn", refused[0]);
            Control<RadTextBox>("txtBenificiaryFirstName").Text = "Anna";
            Control<RadTextBox>("txtBenificiaryLastName").Text = "Berg";
            // After a valid save the list shows the last name in its first column and the entry
            // boxes are cleared.
            Answering(() => Call(mForm, "btnBenificiarySave_Click"), DialogResult.Yes);
            ListView wards = Control<ListView>("beneficiariesListView");
            Assert.Equal("Berg", wards.Items[0].Text);
            Assert.Equal("", Control<RadTextBox>("txtBenificiaryFirstName").Text);

            wards.Items[0].Selected = true;
            // Opening the selected ward twice, answering No each time, must leave only one
            // BeneficiaryForm open.
            Answering(() => Call(mForm, "btnOpen_Click"), DialogResult.No);
            Answering(() => Call(mForm, "btnOpen_Click"), DialogResult.No);
            Assert.Single(Application.OpenForms.OfType<BeneficiaryForm>());

            // Deleting the ward also closes its open form, empties the list and disables Open and
            // Delete now that nothing is selected.
            Answering(() => Call(mForm, "btnDelete_Click"), DialogResult.Yes);
            Assert.Empty(Application.OpenForms.OfType<BeneficiaryForm>());
            Assert.Equal(0, mManager.GetBeneficiaries().Beneficiaries.Count);
            Assert.False(Control<RadButton>("btnOpen").Enabled);
            Assert.False(Control<RadButton>("btnDelete").Enabled);
        }

        [Fact]
        public void ItemsAreCreatedRenamedWithTheirTransactionsAndDeletedWithAWarning()
        {
            int ward = BusinessTests.NewWard(mManager);
            // A 2024 bank account with starting balance 0 gives the transaction booked below an
            // account to land on.
            int bank = BusinessTests.NewAccount(mManager.GetMonetaryAccount(ward, 2024, 0), "Lönekonto", 0);
            Select(3);
            // Closing opens the new-income dialog, and the callback fills and saves it; the
            // returned text is not used.
            Closing<NewIncomeForm>(() => Call(mForm, "btnIncomeNew_Click"), dialog =>
            {
                Get<RadTextBox>(dialog, "txtName").Text = "Pension";
                Call(dialog, "btnSave_Click");
                return "";
            });
            BusinessTests.Book(mManager, ward, TransactionType.Income, "Pension", bank, 100, 1);
            ListView items = Control<ListView>("listViewIncomes");
            items.Items[0].Selected = true;

            Closing<NewIncomeForm>(() => Call(mForm, "btnIncomeEdit_Click"), dialog =>
            {
                // The option to update transactions must already be checked when editing, so the
                // new name also reaches the booked transaction.
                Assert.True(Get<RadCheckBox>(dialog, "chkUpdateTransactions").Checked);
                Get<RadTextBox>(dialog, "txtName").Text = "Allmän pension";
                Call(dialog, "btnSave_Click");
                return "";
            });
            Assert.Equal("Allmän pension", mData.Scalar("SELECT name FROM transactions"));
            items.Items[0].Selected = true;
            // The delete warning must mention the one linked transaction before Yes removes the
            // item.
            List<string> warning = Answering(() => Call(mForm, "btnIncomeDelete_Click"), DialogResult.Yes);

            Assert.Contains("1", warning[0]);
            Assert.Equal(0, mManager.GetIncomesValues().Incomes().Count);
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            Select(5);
            Control<RadCheckBox>("chkAutoVerificationNr").Checked = true;
            Control<RadTextBox>("txtDriveAmount").Text = "300";
            Call(mForm, "btnSettingsSave_Click");
            // Leaving the settings section and coming back reloads it from storage, so the blanked
            // amount box must show the saved 300 again.
            Select(1);
            Control<RadTextBox>("txtDriveAmount").Text = "";
            Select(5);

            Assert.Equal("300", Control<RadTextBox>("txtDriveAmount").Text);
            Assert.True(Control<RadCheckBox>("chkAutoVerificationNr").Checked);
            // The checkbox is stored as the text True under autoverificationno.
            Assert.Equal("True", mManager.GetSettingBusiness().GetSettingByName("autoverificationno").SettingValue);
        }

        [Fact]
        public void TheCommandToolRunsStatementsAndShowsItsHiddenParts()
        {
            Call(mForm, "btnOpenServiceTool_Click");
            RadTextBox command = Control<RadTextBox>("txtCommand");
            // The text support, run as a command, makes the hidden database-table button visible.
            command.Text = "support";
            Call(mForm, "btnRunCommand_Click");
            Assert.True(Control<RadButton>("btnShowDbTables").Visible);
            Call(mForm, "btnShowDbTables_Click");
            Assert.Contains("transactions", command.Text);

            // Any other text runs as a statement, and the result box reports the number of
            // affected rows, here code=1 for one inserted event.
            command.Text = "INSERT INTO events (name) VALUES ('Läkarbesök')";
            List<string> result = Answering(() => Call(mForm, "btnRunCommand_Click"), DialogResult.OK);

            Assert.Contains("[code=1 ]", result[0]);
            Assert.Equal(1L, mData.Scalar("SELECT count(*) FROM events"));
        }

        [Fact]
        public void TheServiceWindowReportsTheCommandsResult()
        {
            // The service window starts with the passed message in its command box.
            var service = new ServiceForm(mManager, "Datafilen kunde inte öppnas");
            service.Show();
            Assert.Equal("Datafilen kunde inte öppnas", Get<RadTextBox>(service, "txtCommand").Text);
            Get<RadTextBox>(service, "txtCommand").Text = "INSERT INTO events (name) SELECT 'a' UNION SELECT 'b'";

            // The first answer goes to the box shown before the statement runs and the second to
            // the result box, so the result text is boxes[1]; the two-row insert reports code=2.
            List<string> boxes = Answering(() => Call(service, "btnRunCommand_Click"), DialogResult.Yes, DialogResult.OK);

            Assert.Contains("[code=2 ]", boxes[1]);
        }

        [Fact]
        public void TheDefaultDataFileOpensAndTheFileIsCompacted()
        {
            // OK and then No answer the two boxes the default-file button shows, after which the
            // manager's data file path points at the default file.
            Answering(() => Call(mForm, "btnOpenStdDbFile_Click"), DialogResult.OK, DialogResult.No);
            Assert.EndsWith("gartero.sqlite", mData.DataFilePath);
            Assert.Contains("GarteRo", mData.DataFilePath);
            List<string> compacted = Answering(() => Call(mForm, "btnVaccum_Click"), DialogResult.OK);
            Assert.Contains("kompakterad", compacted[0]);
        }

        [Fact]
        public void ExitIsConfirmedFirst()
        {
            mManager.GetSettingBusiness().UpdateSetting(new ApplicationSettingsDto { SettingName = "confirmonedit", SettingValue = "True" });
            // With confirmation on, selecting entry 14 asks first: No keeps the window visible and
            // Yes hides it. Select(1) moves the selection away in between, so the second exit
            // attempt changes the selected node again.
            Answering(() => Select(14), DialogResult.No);
            Assert.True(mForm.Visible);
            Select(1);
            Answering(() => Select(14), DialogResult.Yes);
            Assert.False(mForm.Visible);
        }
    }
}
