namespace Raltalin.Utilities
{
    /// <summary>
    /// Key checks for the text boxes' KeyPress handlers, which put the result into e.Handled: true means the
    /// key is rejected. Control keys such as Backspace always pass.
    /// </summary>
    public static class ValidationUtility
    {
        private static bool Rejects(char keyChar, string allowed)
        {
            return !(char.IsControl(keyChar) || char.IsDigit(keyChar) || allowed.IndexOf(keyChar) >= 0);
        }

        public static bool IsNumeric(char keyChar)
        {
            return Rejects(keyChar, "");
        }

        public static bool IsValidCurrencyFormat(char keyChar)
        {
            return Rejects(keyChar, ",-");
        }

        public static bool IsValidPhoneNumberFormat(char keyChar)
        {
            return Rejects(keyChar, "+- ");
        }

        public static bool IsValidSSNFormat(char keyChar)
        {
            return Rejects(keyChar, "-");
        }

        public static bool IsNegative(long value)
        {
            return value < 0;
        }
    }
}
