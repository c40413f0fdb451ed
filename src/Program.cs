/*
 * Starts the desktop application. Outside beta builds it first checks the serial number and
 * organization stored in the application registry key, shows trial reminders, and runs a license
 * dialog when the stored license is missing, invalid or expired. It then picks the database path,
 * connects, runs updates and opens the main form, each with a business manager built over one
 * shared data manager. A failure in connecting, updating or disconnecting opens a service form
 * that shows the exception message. The bServiceFormOpened flag stops the later steps once one
 * failure has opened that form.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Telerik.WinControls.Localization;

namespace Raltalin.UI
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Registered before any form runs, so exceptions raised on Windows Forms threads
            // during any of the Application.Run calls below reach Application_ThreadException
            // instead of ending the process.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            // Set once a service form has been shown after a failure, so the updater and the main
            // form do not run after a failed connection or update.
            bool bServiceFormOpened = false;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Replaces the provider for message box texts before any RadMessageBox below is shown.
            Telerik.WinControls.Localization.LocalizationProvider<Telerik.WinControls.RadMessageLocalizationProvider>.CurrentProvider = new MyBGRadMessageLocalizationProvider();

            Microsoft.Win32.RegistryKey regKey = Raltalin.Utilities.RegistryTool.GetApplicationRegistryKey();

            // GetValue returns null for an absent value, and the cast keeps it null; the license
            // checks below treat null as unlicensed.
            string appSN = (string)regKey.GetValue("sn");
            string appOrg = (string)regKey.GetValue("org");

            // Licensing is checked only when IsBeta returns "false" in any letter case; any other
            // value skips straight to the database setup.
            if (Raltalin.Utilities.SettingsTool.IsBeta().ToLower() == "false")
            {
                // A reminder is shown only for a valid trial serial; a valid full serial passes
                // without any dialog.
                if (appSN != null && appOrg != null && Raltalin.License.LicenseVerifier.VerifySerialNumber(appSN, appOrg) && Raltalin.License.LicenseVerifier.IsTrialSerial(appSN))
                {
                    Application.DoEvents();
                    if (Raltalin.License.LicenseVerifier.GetRemainingTrialDays(appSN) < 0)
                    {
                        Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                        Telerik.WinControls.RadMessageBox.Show("Prövoperioden av " + Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion() + " har nu gått ut.\r\n\r\nFör att fortsätta använda programmet, var god fyll i informationen\r\nom din nya, inköpta licens i följande dialogfönster.", Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                    }
                    else
                    {
                        long nRemainingTrialDays = Raltalin.License.LicenseVerifier.GetRemainingTrialDays(appSN);
                        Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                        // With 1 day left the text uses the singular form; 0 or 2 days use the
                        // plural form.
                        Telerik.WinControls.RadMessageBox.Show("<html>Du har <b>" + nRemainingTrialDays.ToString() + (nRemainingTrialDays == 1 ? " dag" : " dagar") + "</b> kvar på prövoperioden av " + Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion() + ".\r\n\r\nBesök <b>www.guardian-ledger.example</b> för att köpa en licens.</html>",
                                                              Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                    }
                }

                // Missing or invalid values, or an expired trial, send the user to the license
                // dialog, so an expired trial sees the expiry notice first and then this dialog.
                if (appSN == null || appOrg == null || !Raltalin.License.LicenseVerifier.VerifySerialNumber(appSN, appOrg) || Raltalin.License.LicenseVerifier.GetRemainingTrialDays(appSN) < 0)
                {
                    Application.Run(new LicenseForm());
                    // LicenseForm writes through a key of its own, and Mono's registry keeps the values each
                    // open key has read, so the key is opened again to see what was written.
                    regKey.Close();
                    regKey = Raltalin.Utilities.RegistryTool.GetApplicationRegistryKey();
                    appSN = (string)regKey.GetValue("sn");
                    appOrg = (string)regKey.GetValue("org");

                    // If the dialog closed without storing a usable license, Main returns and the
                    // application ends without touching the database.
                    if (appSN == null || appOrg == null || !Raltalin.License.LicenseVerifier.VerifySerialNumber(appSN, appOrg) || Raltalin.License.LicenseVerifier.GetRemainingTrialDays(appSN) < 0)
                    {
                        return;
                    }
                    else if (Raltalin.License.LicenseVerifier.IsTrialSerial(appSN))
                    {
                        Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                        Telerik.WinControls.RadMessageBox.Show("<html>Du har <b>" + Raltalin.License.LicenseVerifier.GetRemainingTrialDays(appSN).ToString() + "</b> dagar kvar på prövoperioden av " + Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion() + ".\r\n\r\nBesök <b>www.guardian-ledger.example</b> för att köpa en licens.</html>",
                                                      Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                    }
                }
            }

            string sdbPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\GarteRo", Raltalin.Utilities.SettingsTool.GetDbName());
            // The registry value datafile takes precedence over the default path under the user's
            // application data folder. When the license dialog ran, regKey is the reopened key.
            String dataPath = (String)regKey.GetValue("datafile", sdbPath);

            Raltalin.Data.DataManager dataManager = new Raltalin.Data.DataManager();

            if (Raltalin.Utilities.SettingsTool.GetDevelopingMode().ToLower() == "true")
            {
                // Developing mode overrides both the registry value and the default path.
                dataPath = Raltalin.Utilities.SettingsTool.DevelopDbPath();
            }

            try
            {
                dataManager.Connect(dataPath);
            }
            catch (Exception e)
            {
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show(e.Message + "\r\n\r\nProgrammets servicefönster öppnas.", Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                bServiceFormOpened = true;
                // The service form gets a business manager over the data manager whose Connect
                // failed, plus the error text.
                Application.Run(new ServiceForm(new Raltalin.Business.BusinessManager(dataManager), e.Message));
            }

            // Closed only after the datafile read, which is the last use of the key.
            regKey.Close();

            if (!bServiceFormOpened)
            {
                try
                {
                    Raltalin.Utilities.ApplicationUpdater.DoUpdateThings();
                }
                catch (Exception e)
                {
                    Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                    Telerik.WinControls.RadMessageBox.Show(e.Message + "\r\n\r\nProgrammets servicefönster öppnas.", Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    bServiceFormOpened = true;
                    Application.Run(new ServiceForm(new Raltalin.Business.BusinessManager(dataManager), e.Message));
                    // Disconnect is needed here because Connect succeeded before the updater
                    // threw.
                    dataManager.Disconnect();
                }

                if (!bServiceFormOpened)
                {
                    // Application.Run blocks until the main form closes, so the connection stays
                    // open for the whole session and is released only afterwards.
                    Application.Run(new BeneficiariesForm(new Raltalin.Business.BusinessManager(dataManager)));
                    try
                    {
                        dataManager.Disconnect();
                    }
                    catch (Exception e)
                    {
                        Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                        Telerik.WinControls.RadMessageBox.Show(e.Message, Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                        // A failed Disconnect still opens the service form, with the same data
                        // manager, after the error box.
                        Application.Run(new ServiceForm(new Raltalin.Business.BusinessManager(dataManager), e.Message));
                    }
                }
            }
        }

        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
            // InnerException is joined by string concatenation, so a null inner exception adds
            // nothing and a present one adds its ToString text.
            Telerik.WinControls.RadMessageBox.Show("Ett ohanterat fel har inträffat. Skriv upp felmeddelandet eller ta en skärmdump på denna meddelanderuta och skicka till supporten.  \r\n\r\nFelmeddelande: " + e.Exception.Message + "\r\n\r\n" + e.Exception.InnerException,
                                                    Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
        }
    }
}
