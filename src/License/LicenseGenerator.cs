using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Raltalin.License
{
    /// <summary>Makes the 14-day trial serials of the trial button. No purchased serial is made here.</summary>
    public static class LicenseGenerator
    {
        /// <summary>An id of this machine and user.</summary>
        public static string GetTrialId()
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.UserName));
                return new string(hash.Take(8).Select(b => LicenseVerifier.Alphabet[b % LicenseVerifier.Alphabet.Length]).ToArray());
            }
        }

        /// <summary>A trial serial issued today on the machine of the trial id, for the customer.</summary>
        public static string GenerateSerialNumber(string trialId, string customer)
        {
            int day = (DateTime.Today - LicenseVerifier.FirstIssueDay).Days;
            var head = new StringBuilder().Append(LicenseVerifier.TrialMark);
            for (int i = 3; i >= 0; i--)
            {
                head.Append(LicenseVerifier.Alphabet[day / (int)Math.Pow(LicenseVerifier.Alphabet.Length, i) % LicenseVerifier.Alphabet.Length]);
            }
            head.Append((trialId + "22222").Substring(0, 5).ToUpperInvariant().Select(c => LicenseVerifier.Alphabet.IndexOf(c) >= 0 ? c : '2').ToArray());
            string body = head + LicenseVerifier.CheckValue(head.ToString(), customer);
            return body.Substring(0, 5) + "-" + body.Substring(5, 5) + "-" + body.Substring(10, 5) + "-" + body.Substring(15, 5);
        }
    }
}
