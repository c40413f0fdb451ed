using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Raltalin.Utilities
{
    /// <summary>
    /// Binds the forms' controls to data rows. A control's Tag names the column it shows; containers are
    /// searched recursively. Amount columns are stored in hundredths and shown in kronor. A sign of -1 marks an
    /// amount that is stored negative and shown positive. Day columns hold day numbers within the given year
    /// and are shown as dates. A list's Tag names the columns of its headers, comma-separated, and each item's
    /// Tag holds its row's id; a combo box item's Value holds its row's id.
    /// </summary>
    public static class UserUtility
    {
        private static readonly CultureInfo Swedish = new CultureInfo("sv-SE");
        private static readonly string[] AmountColumns = { "amount", "startingbalance", "endingbalance" };
        private static readonly string[] DayColumns = { "dayofyear", "startday", "endday" };
        private static readonly string[] NameColumns = { "name", "incomename", "expensename", "year" };

        private static bool IsAmount(string column)
        {
            return Array.IndexOf(AmountColumns, column) >= 0;
        }

        private static bool IsDay(string column)
        {
            return Array.IndexOf(DayColumns, column) >= 0;
        }

        /// <summary>The controls in the collection and in every container below it.</summary>
        private static IEnumerable<Control> AllControls(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                yield return control;
                if (control is TextBoxBase || control is ComboBox) continue;
                foreach (Control child in AllControls(control.Controls)) yield return child;
            }
        }

        /// <summary>The controls whose Tag names a column of the row.</summary>
        private static IEnumerable<Control> BoundControls(Control.ControlCollection controls, DataRow row)
        {
            foreach (Control control in AllControls(controls))
            {
                var column = control.Tag as string;
                if (column != null && row.Table.Columns.Contains(column)) yield return control;
            }
        }

        /// <summary>An amount in hundredths as kronor, e.g. 150050 as "1500,50".</summary>
        public static string FormatAmount(long hundredths)
        {
            return (hundredths / 100m).ToString("0.00", Swedish);
        }

        /// <summary>Kronor as typed ("1500,5", "-20") in hundredths.</summary>
        public static long ParseAmount(string text)
        {
            return (long)Math.Round(decimal.Parse(text.Replace('.', ',').Replace(" ", ""), NumberStyles.Number, Swedish) * 100);
        }

        private static string FormatValue(DataRow row, string column, int year, int sign)
        {
            object value = row[column];
            if (value is DBNull) return "";
            if (IsAmount(column))
            {
                long amount = Convert.ToInt64(value);
                return FormatAmount(sign < 0 ? Math.Abs(amount) : amount);
            }
            if (IsDay(column) && year > 0)
            {
                return CalenderUtility.GetDateFromYearAndDay(year, Convert.ToInt32(value)).ToString("yyyy-MM-dd");
            }
            return value.ToString();
        }

        private static object ParseValue(DataRow row, string column, string text, int sign)
        {
            Type type = row.Table.Columns[column].DataType;
            if (type == typeof(string)) return text;
            if (text.Trim().Length == 0) return DBNull.Value;
            if (IsAmount(column))
            {
                long amount = ParseAmount(text);
                return sign < 0 ? -Math.Abs(amount) : amount;
            }
            return Convert.ChangeType(text.Trim(), type, Swedish);
        }

        public static void FillControls(Control.ControlCollection controls, DataRow row)
        {
            FillControls(controls, row, 0, 1);
        }

        public static void FillControls(Control.ControlCollection controls, DataRow row, int year)
        {
            FillControls(controls, row, year, 1);
        }

        /// <summary>Copies the row's columns into the tagged controls. An empty date leaves its picker as it is.</summary>
        public static void FillControls(Control.ControlCollection controls, DataRow row, int year, int sign)
        {
            foreach (Control control in BoundControls(controls, row))
            {
                var column = (string)control.Tag;
                object value = row[column];
                if (control is RadDateTimePicker)
                {
                    if (!(value is DBNull) && year > 0)
                    {
                        ((RadDateTimePicker)control).Value = CalenderUtility.GetDateFromYearAndDay(year, Convert.ToInt32(value));
                    }
                }
                else if (control is RadCheckBox)
                {
                    ((RadCheckBox)control).Checked = IsTrue(value);
                }
                else if (control is RadComboBox)
                {
                    ((RadComboBox)control).SelectedItem = value.ToString();
                }
                else if (control is RadTextBox)
                {
                    control.Text = FormatValue(row, column, year, sign);
                }
            }
        }

        private static bool IsTrue(object value)
        {
            string text = value.ToString();
            return text == "1" || text.Equals("True", StringComparison.OrdinalIgnoreCase);
        }

        public static void ReadControls(Control.ControlCollection controls, DataRow row)
        {
            ReadControls(controls, row, 0, 1);
        }

        public static void ReadControls(Control.ControlCollection controls, DataRow row, int year)
        {
            ReadControls(controls, row, year, 1);
        }

        /// <summary>
        /// Copies the tagged controls into the row's columns, in the order of the controls. Empty text gives an
        /// empty value in a number column; a date gives its day number within its year.
        /// </summary>
        public static void ReadControls(Control.ControlCollection controls, DataRow row, int year, int sign)
        {
            foreach (Control control in BoundControls(controls, row))
            {
                var column = (string)control.Tag;
                Type type = row.Table.Columns[column].DataType;
                if (control is RadDateTimePicker)
                {
                    row[column] = ((RadDateTimePicker)control).Value.DayOfYear;
                }
                else if (control is RadCheckBox)
                {
                    bool isChecked = ((RadCheckBox)control).Checked;
                    row[column] = type == typeof(string) ? (object)Convert.ToString(isChecked) : (isChecked ? 1 : 0);
                }
                else if (control is RadComboBox || control is RadTextBox)
                {
                    row[column] = ParseValue(row, column, control.Text, sign);
                }
            }
        }

        public static void FillListView(ListView listView, DataRowCollection rows)
        {
            FillListView(listView, rows, 0, 1);
        }

        public static void FillListView(ListView listView, DataRowCollection rows, int year)
        {
            FillListView(listView, rows, year, 1);
        }

        /// <summary>The columns a list's Tag names, one per column header.</summary>
        private static string[] TagColumns(ListView listView)
        {
            return ((string)listView.Tag).Replace(" ", "").Split(',');
        }

        /// <summary>Shows the rows in the list, one item per row with the columns its Tag names.</summary>
        public static void FillListView(ListView listView, DataRowCollection rows, int year, int sign)
        {
            string[] columns = TagColumns(listView);
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (DataRow row in rows)
            {
                var item = new ListViewItem(FormatValue(row, columns[0], year, sign));
                for (int i = 1; i < columns.Length; i++)
                {
                    item.SubItems.Add(FormatValue(row, columns[i], year, sign));
                }
                item.Tag = Convert.ToInt32(row["id"]);
                listView.Items.Add(item);
            }
            listView.EndUpdate();
        }

        /// <summary>The id of the selected item, 0 when nothing is selected.</summary>
        public static int GetSelectedRow(ListView listView)
        {
            return listView.SelectedItems.Count == 0 ? 0 : (int)listView.SelectedItems[0].Tag;
        }

        /// <summary>The id of the selected item, or pDefault when nothing is selected.</summary>
        public static int GetSelectedRow(RadComboBox comboBox, DataRowCollection rows, int pDefault)
        {
            var item = comboBox.SelectedItem as RadComboBoxItem;
            return item == null || item.Value == null ? pDefault : Convert.ToInt32(item.Value);
        }

        public static void SelectRow(ListView listView, int id)
        {
            foreach (ListViewItem item in listView.Items)
            {
                item.Selected = (int)item.Tag == id;
                if (item.Selected && listView.Visible) item.EnsureVisible();
            }
        }

        /// <summary>The selected item's text in the named column, empty when nothing is selected.</summary>
        public static string GetSelectedRowText(ListView listView, string column)
        {
            if (listView.SelectedItems.Count == 0) return "";
            int index = Array.IndexOf(TagColumns(listView), column);
            return index < 0 ? "" : listView.SelectedItems[0].SubItems[index].Text;
        }

        public static string GetSelectedRowText(ListView listView, string column1, string column2)
        {
            return GetSelectedRowText(listView, column1) + " " + GetSelectedRowText(listView, column2);
        }

        public static string GetSelectedRowText(RadComboBox comboBox)
        {
            return comboBox.SelectedText;
        }

        /// <summary>The sum of the amounts shown in the column, in kronor.</summary>
        public static decimal GetColumnSum(ListView listView, int columnIndex)
        {
            decimal sum = 0;
            foreach (ListViewItem item in listView.Items)
            {
                sum += ParseAmount(item.SubItems[columnIndex].Text);
            }
            return sum / 100;
        }

        public static void FillComboBox(RadComboBox comboBox, bool clear, DataRowCollection rows, string selectedText)
        {
            FillItems(comboBox, clear, rows);
            comboBox.SelectedItem = selectedText;
        }

        /// <summary>Fills the items from the rows and selects the one whose id, or shown year, is selectedId.</summary>
        public static void FillComboBox(RadComboBox comboBox, bool clear, DataRowCollection rows, int selectedId)
        {
            FillItems(comboBox, clear, rows);
            comboBox.SelectedIndex = -1;
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                var item = (RadComboBoxItem)comboBox.Items[i];
                if (Convert.ToInt32(item.Value) == selectedId || item.Text == selectedId.ToString())
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        private static void FillItems(RadComboBox comboBox, bool clear, DataRowCollection rows)
        {
            if (clear) comboBox.Items.Clear();
            foreach (DataRow row in rows)
            {
                comboBox.Items.Add(new RadComboBoxItem(ItemText(row)) { Value = Convert.ToInt32(row["id"]) });
            }
        }

        private static string ItemText(DataRow row)
        {
            foreach (string column in NameColumns)
            {
                if (row.Table.Columns.Contains(column)) return row[column].ToString();
            }
            return row["firstname"] + " " + row["lastname"];
        }

        public static void SetTextBoxEnabledStatus(Control.ControlCollection controls, bool enabled)
        {
            foreach (Control control in AllControls(controls))
            {
                if (control is RadTextBox) control.Enabled = enabled;
            }
        }

        public static void SetComboBoxEnabledStatus(Control.ControlCollection controls, bool enabled)
        {
            foreach (Control control in AllControls(controls))
            {
                if (control is RadComboBox) control.Enabled = enabled;
            }
        }

        public static void ClearTextBoxes(Control.ControlCollection controls)
        {
            foreach (Control control in AllControls(controls))
            {
                if (control is RadTextBox) control.Text = "";
            }
        }
    }
}
