using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Raltalin.License
{
    /// <summary>
    /// Checks licence serials. A serial is four groups of five characters joined by '-': a kind mark (trial or
    /// purchased), the day it was issued, five characters of the machine it was issued on and ten check
    /// characters computed from the rest and the customer it was issued for.
    /// </summary>
    public static class LicenseVerifier
    {
        internal const string Alphabet = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
        internal const char TrialMark = 'T';
        internal const int TrialDays = 14;
        internal static readonly DateTime FirstIssueDay = new DateTime(2000, 1, 1);

        /// <summary>The serial without separators, or null when it is not four groups of five serial characters.</summary>
        private static string Body(string serialNumber)
        {
            if (serialNumber == null || serialNumber.Length != 23) return null;
            string[] groups = serialNumber.Split('-');
            if (groups.Length != 4 || groups.Any(group => group.Length != 5)) return null;
            string body = string.Concat(groups);
            return body.All(c => Alphabet.IndexOf(c) >= 0) ? body : null;
        }

        /// <summary>The ten check characters for the first ten characters of a serial and a customer.</summary>
        internal static string CheckValue(string head, string customer)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes("GarteRo|" + head + "|" + customer));
                return new string(hash.Take(10).Select(b => Alphabet[b % Alphabet.Length]).ToArray());
            }
        }

        /// <summary>True only when the serial is well formed and was issued for this customer.</summary>
        public static bool VerifySerialNumber(string serialNumber, string customer)
        {
            string body = Body(serialNumber);
            return body != null && customer != null && body.Substring(10) == CheckValue(body.Substring(0, 10), customer);
        }

        public static bool IsTrialSerial(string serialNumber)
        {
            string body = Body(serialNumber);
            return body != null && body[0] == TrialMark;
        }

        /// <summary>
        /// For a trial, 14 less the whole days since it was issued (negative once it has run out); for a
        /// purchased licence a large number; -1 for a malformed serial.
        /// </summary>
        public static long GetRemainingTrialDays(string serialNumber)
        {
            string body = Body(serialNumber);
            if (body == null) return -1;
            if (body[0] != TrialMark) return 36500;
            long issueDay = body.Substring(1, 4).Aggregate(0L, (day, c) => day * Alphabet.Length + Alphabet.IndexOf(c));
            return TrialDays - ((DateTime.Today - FirstIssueDay).Days - issueDay);
        }
    }
}
