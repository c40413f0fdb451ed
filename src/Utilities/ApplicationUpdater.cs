/*
 * Sends a fixed list of CREATE TABLE IF NOT EXISTS statements, then one INSERT OR IGNORE per
 * default setting, to DataManager.Current. A table that already exists is left unchanged. So a
 * column added to one of these definitions is never added to an existing data file: only new files
 * get it.
 */
using Raltalin.Data;

namespace Raltalin.Utilities
{
    /// <summary>
    /// Brings the connected data file to the current schema: every missing table is created and the default
    /// settings are added. Running it again changes nothing. Amounts are hundredths (öre), dates are day
    /// numbers within the row's year.
    /// </summary>
    public static class ApplicationUpdater
    {
        /// <summary>
        /// Each entry is a table name followed by its column list, so adding the CREATE TABLE
        /// prefix gives a full statement. No entry declares a foreign key, so the order of creation
        /// does not matter. The UNIQUE on authorities.beneficiaryid allows at most one authority
        /// row per beneficiary.
        /// </summary>
        private static readonly string[] Tables =
        {
            "settings (id INTEGER PRIMARY KEY, name TEXT NOT NULL UNIQUE, value TEXT)",
            "trustee (id INTEGER PRIMARY KEY, firstname TEXT, lastname TEXT, personno TEXT, address TEXT, postalcode TEXT, city TEXT, country TEXT, phoneday TEXT, phoneevening TEXT, phonemobile TEXT, email TEXT, fax TEXT, other TEXT)",
            "beneficiaries (id INTEGER PRIMARY KEY, firstname TEXT, lastname TEXT, personno TEXT, address TEXT, residentaladdress TEXT, postalcode TEXT, city TEXT, phoneday TEXT, phoneevening TEXT, phonemobile TEXT, email TEXT, other TEXT, trusteetype TEXT, benificiarytype TEXT)",
            "years (id INTEGER PRIMARY KEY, year INTEGER NOT NULL, beneficiaryid INTEGER NOT NULL, startday INTEGER, endday INTEGER)",
            "accounts (id INTEGER PRIMARY KEY, beneficiaryid INTEGER NOT NULL, type INTEGER NOT NULL, year INTEGER NOT NULL, name TEXT, dayofyear INTEGER, startingbalance INTEGER, endingbalance INTEGER, defaultaccount INTEGER, verificationno TEXT)",
            "transactions (id INTEGER PRIMARY KEY, beneficiaryid INTEGER NOT NULL, year INTEGER NOT NULL, dayofyear INTEGER, name TEXT, note TEXT, verificationno TEXT, transactiontype INTEGER)",
            "accounttransactions (id INTEGER PRIMARY KEY, transactionid INTEGER NOT NULL, accountid INTEGER, transactiontype INTEGER, amount INTEGER, name TEXT)",
            "incomes (id INTEGER PRIMARY KEY, incomename TEXT, note TEXT, extra1 TEXT)",
            "expenses (id INTEGER PRIMARY KEY, expensename TEXT, note TEXT, extra1 TEXT)",
            "attachments (id INTEGER PRIMARY KEY, beneficiaryid INTEGER NOT NULL, year INTEGER NOT NULL, name TEXT, description TEXT, attachmentno TEXT)",
            "events (id INTEGER PRIMARY KEY, name TEXT)",
            "drivelogs (id INTEGER PRIMARY KEY, beneficiaryid INTEGER NOT NULL, year INTEGER, dayofyear INTEGER, name TEXT, fromplace TEXT, toplace TEXT, km INTEGER, returnjourney TEXT, information TEXT)",
            "diariums (id INTEGER PRIMARY KEY, beneficiaryid INTEGER NOT NULL, year INTEGER NOT NULL, dayofyear INTEGER, name TEXT, note TEXT)",
            "dependants (id INTEGER PRIMARY KEY, beneficiaryid INTEGER NOT NULL, firstname TEXT, lastname TEXT, relation TEXT, address TEXT, postalcode TEXT, city TEXT, phone TEXT)",
            "authorities (id INTEGER PRIMARY KEY, beneficiaryid INTEGER NOT NULL UNIQUE, name TEXT, adress TEXT, postalcode TEXT, city TEXT, phone TEXT)",
            "annualnotes (id INTEGER PRIMARY KEY, beneficiaryid INTEGER NOT NULL, year INTEGER NOT NULL, note TEXT)"
        };

        /// <summary>
        /// Rows of name and value, always two columns wide. Because settings.value is TEXT, flags
        /// are stored as the words True and False, and numbers as digits.
        /// </summary>
        private static readonly string[,] DefaultSettings =
        {
            { "autoverificationno", "False" },
            { "autoattachmentno", "False" },
            { "drivelogcompensation", "250" },
            { "confirmonedit", "True" },
            { "equityupname", "Värdeökning" },
            { "equitydownname", "Värdeminskning" }
        };

        public static void DoUpdateThings()
        {
            DataManager data = DataManager.Current;
            foreach (string table in Tables)
            {
                // A table name and column list cannot be bound as parameters, so each definition
                // is joined into the SQL text itself.
                data.Execute("CREATE TABLE IF NOT EXISTS " + table);
            }
            // GetLength(0) counts the rows of the two-dimensional array, six here.
            for (int i = 0; i < DefaultSettings.GetLength(0); i++)
            {
                // Because settings.name is UNIQUE, INSERT OR IGNORE skips any name that already
                // exists, so a value the user changed survives. For example, a stored
                // drivelogcompensation of 300 stays 300 and does not return to 250.
                data.Execute("INSERT OR IGNORE INTO settings (name, value) VALUES (@p0, @p1)", DefaultSettings[i, 0], DefaultSettings[i, 1]);
            }
        }
    }
}
