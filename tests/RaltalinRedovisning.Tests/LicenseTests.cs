/*
 * Checks that a generated trial serial has four groups of five digits or capital letters, and that
 * it verifies only against the customer name it was generated for. It must also count as a trial
 * with fourteen days left. Altered, reformatted, empty or null serials must be refused by
 * returning false rather than throwing.
 */
using Raltalin.License;
using Xunit;

namespace RaltalinRedovisning.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void TrialSerialVerifiesOnlyForItsCustomerAndHasFourteenDays()
        {
            string serial = LicenseGenerator.GenerateSerialNumber(LicenseGenerator.GetTrialId(), "demo");

            Assert.Matches("^[0-9A-Z]{5}-[0-9A-Z]{5}-[0-9A-Z]{5}-[0-9A-Z]{5}$", serial);
            Assert.True(LicenseVerifier.VerifySerialNumber(serial, "demo"));
            Assert.False(LicenseVerifier.VerifySerialNumber(serial, "kund 42"));
            Assert.True(LicenseVerifier.IsTrialSerial(serial));
            Assert.Equal(14, LicenseVerifier.GetRemainingTrialDays(serial));
        }

        [Fact]
        public void AlteredMalformedOrEmptySerialsAreRefusedWithoutException()
        {
            string serial = LicenseGenerator.GenerateSerialNumber(LicenseGenerator.GetTrialId(), "demo");
            // The last character of the 23-character serial is swapped for one that always differs
            // from it, so the altered serial keeps its shape and length but not its content.
            char last = serial[22] == 'Z' ? 'Y' : 'Z';

            Assert.False(LicenseVerifier.VerifySerialNumber(serial.Substring(0, 22) + last, "demo"));
            Assert.False(LicenseVerifier.VerifySerialNumber(serial.Replace('-', '_'), "demo"));
            Assert.False(LicenseVerifier.VerifySerialNumber("", ""));
            Assert.False(LicenseVerifier.VerifySerialNumber(null, "demo"));
            Assert.False(LicenseVerifier.IsTrialSerial(""));
            Assert.True(LicenseVerifier.GetRemainingTrialDays("") < 0);
        }
    }
}
