using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace Raltalin.UI
{
    /// <summary>
    /// Sorts a list by one column: numbers and dates as such, other text as text. bAscending holds the order
    /// before the click, so the list is sorted the other way.
    /// </summary>
    public class ListViewSorter : IComparer
    {
        public int column;
        public bool bAscending;

        public int Compare(object x, object y)
        {
            string first = Text(x);
            string second = Text(y);
            decimal firstNumber, secondNumber;
            DateTime firstDate, secondDate;
            int result;
            var swedish = new CultureInfo("sv-SE");
            if (decimal.TryParse(first, NumberStyles.Number, swedish, out firstNumber) && decimal.TryParse(second, NumberStyles.Number, swedish, out secondNumber))
            {
                result = firstNumber.CompareTo(secondNumber);
            }
            else if (DateTime.TryParse(first, swedish, DateTimeStyles.None, out firstDate) && DateTime.TryParse(second, swedish, DateTimeStyles.None, out secondDate))
            {
                result = firstDate.CompareTo(secondDate);
            }
            else
            {
                result = string.Compare(first, second, StringComparison.CurrentCulture);
            }
            return bAscending ? -result : result;
        }

        private string Text(object item)
        {
            var listItem = (ListViewItem)item;
            return column < listItem.SubItems.Count ? listItem.SubItems[column].Text : "";
        }
    }
}
