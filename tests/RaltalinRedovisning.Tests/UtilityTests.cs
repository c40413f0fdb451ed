/*
 * Checks the static helpers that move values between controls, rows and lists, the keypress
 * validators and the day-of-year arithmetic. Controls and list columns are matched to row columns
 * by their Tag. Amounts are held in hundredths and shown with a comma. The last argument of
 * ReadControls and FillControls is a sign factor that the account forms pass on one side only.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Raltalin.Utilities;
using Telerik.WinControls.UI;
using Xunit;

namespace RaltalinRedovisning.Tests
{
    public class UtilityTests
    {
        private static DataRow NewAccountRow()
        {
            // WHERE 0 returns no rows but still gives a table with the accounts columns, so the
            // new row can take every field the panel reads.
            DataTable table = TestData.NewDataFile().Query("SELECT * FROM accounts WHERE 0");
            DataRow row = table.NewRow();
            table.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Balance and date sit in a nested panel, so the test also shows that both helpers reach
        /// controls inside child containers.
        /// </summary>
        private static Panel AccountPanel(out RadTextBox name, out RadTextBox balance, out RadDateTimePicker day)
        {
            var inner = new Panel();
            name = new RadTextBox { Tag = "name" };
            balance = new RadTextBox { Tag = "startingbalance" };
            day = new RadDateTimePicker { Tag = "dayofyear" };
            inner.Controls.Add(balance);
            inner.Controls.Add(day);
            var panel = new Panel();
            panel.Controls.Add(name);
            panel.Controls.Add(inner);
            return panel;
        }

        [Fact]
        public void ControlsRoundTripTextDatesAndSignedAmountsAsTheAccountFormsCallThem()
        {
            RadTextBox name, balance;
            RadDateTimePicker day;
            Panel panel = AccountPanel(out name, out balance, out day);
            DataRow row = NewAccountRow();

            // The debt form reads with -1 and fills without a sign.
            name.Text = "Lån";
            balance.Text = "1500,50";
            day.Value = new DateTime(2024, 3, 1);
            // Reading with -1 stores 1500,50 as -150050, and 1 March 2024 as day 61, since January
            // and the leap February hold 31 + 29 days.
            UserUtility.ReadControls(panel.Controls, row, 2024, -1);
            Assert.Equal("Lån", row["name"]);
            Assert.Equal(-150050L, row["startingbalance"]);
            Assert.Equal(61L, Convert.ToInt64(row["dayofyear"]));
            balance.Text = "";
            day.Value = new DateTime(2000, 1, 1);
            // Filling writes the stored day back into the picker, and a second read with -1 gives
            // -150050 again.
            UserUtility.FillControls(panel.Controls, row, 2024);
            Assert.Equal(new DateTime(2024, 3, 1), day.Value.Date);
            UserUtility.ReadControls(panel.Controls, row, 2024, -1);
            Assert.Equal(-150050L, row["startingbalance"]);

            // The bank/cash form fills with -1 and reads without a sign.
            row["startingbalance"] = 20000L;
            UserUtility.FillControls(panel.Controls, row, 2024, -1);
            Assert.Equal("200,00", balance.Text);
            UserUtility.ReadControls(panel.Controls, row, 2024);
            Assert.Equal(20000L, row["startingbalance"]);

            // Empty text empties a number column.
            balance.Text = "";
            UserUtility.ReadControls(panel.Controls, row, 2024);
            Assert.Equal(DBNull.Value, row["startingbalance"]);
        }

        [Fact]
        public void ListAndComboSelectionGoesByRowId()
        {
            var table = new DataTable();
            table.Columns.Add("id", typeof(long));
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("amount", typeof(long));
            table.Rows.Add(7L, "Pension", 1234500L);
            table.Rows.Add(9L, "Hyra", -600050L);

            var list = new ListView { Tag = "name,amount" };
            Assert.NotEqual(IntPtr.Zero, list.Handle);
            // The Tag lists the shown row columns in order. GetColumnSum over column 1 gives
            // 18345,50, which is 12345,00 plus 6000,50.
            UserUtility.FillListView(list, table.Rows, 2024, -1);
            Assert.Equal(0, UserUtility.GetSelectedRow(list));
            // Selection goes by the id column, so SelectRow(9) selects the row with id 9, not the
            // tenth item.
            UserUtility.SelectRow(list, 9);
            Assert.Equal(9, UserUtility.GetSelectedRow(list));
            Assert.Equal("Hyra", UserUtility.GetSelectedRowText(list, "name"));
            Assert.Equal("6000,50", UserUtility.GetSelectedRowText(list, "amount"));
            Assert.Equal(18345.50m, UserUtility.GetColumnSum(list, 1));

            var combo = new RadComboBox();
            UserUtility.FillComboBox(combo, true, table.Rows, 9);
            Assert.Equal("Hyra", UserUtility.GetSelectedRowText(combo));
            Assert.Equal(9, UserUtility.GetSelectedRow(combo, table.Rows, 0));
            UserUtility.FillComboBox(combo, true, table.Rows, "Pension");
            Assert.Equal(7, UserUtility.GetSelectedRow(combo, table.Rows, 0));
            // An id no row has leaves the combo without a matching row, and GetSelectedRow then
            // returns -1, the value passed as its last argument.
            UserUtility.FillComboBox(combo, true, table.Rows, 5);
            Assert.Equal(-1, UserUtility.GetSelectedRow(combo, table.Rows, -1));
        }

        [Fact]
        public void KeyChecksRejectWhatTheFieldDoesNotTake()
        {
            // True marks a key to refuse: IsNumeric lets '7' and backspace through but not a
            // comma. The currency check takes comma and minus but not a dot. The phone check
            // refuses a letter, and the SSN check refuses '+'.
            Assert.False(ValidationUtility.IsNumeric('7'));
            Assert.True(ValidationUtility.IsNumeric(','));
            Assert.False(ValidationUtility.IsNumeric('\b'));
            Assert.False(ValidationUtility.IsValidCurrencyFormat(','));
            Assert.False(ValidationUtility.IsValidCurrencyFormat('-'));
            Assert.True(ValidationUtility.IsValidCurrencyFormat('.'));
            Assert.False(ValidationUtility.IsValidPhoneNumberFormat('+'));
            Assert.False(ValidationUtility.IsValidPhoneNumberFormat(' '));
            Assert.True(ValidationUtility.IsValidPhoneNumberFormat('a'));
            Assert.False(ValidationUtility.IsValidSSNFormat('-'));
            Assert.True(ValidationUtility.IsValidSSNFormat('+'));
            Assert.True(ValidationUtility.IsNegative(-1));
            Assert.False(ValidationUtility.IsNegative(0));
        }

        [Fact]
        public void MonthRangesFollowLeapYears()
        {
            int from, to;
            // Both a capitalised and a lower-case month name are accepted. March 2024 is days 61
            // to 91, February 2023 is days 32 to 59, and the whole-year text gives 1 to 366 in a
            // leap year, where day 366 is 31 December.
            CalenderUtility.GetStartAndEndDayForMonth(2024, "Mars", out from, out to);
            Assert.Equal(61, from);
            Assert.Equal(91, to);
            CalenderUtility.GetStartAndEndDayForMonth(2023, "februari", out from, out to);
            Assert.Equal(32, from);
            Assert.Equal(59, to);
            CalenderUtility.GetStartAndEndDayForMonth(2024, "Hela året", out from, out to);
            Assert.Equal(1, from);
            Assert.Equal(366, to);
            Assert.Equal(365, CalenderUtility.GetLastDayInYear(2023));
            Assert.Equal(new DateTime(2024, 12, 31), CalenderUtility.GetDateFromYearAndDay(2024, 366));
        }
    }
}
