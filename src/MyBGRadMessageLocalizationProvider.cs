/*
 * Supplies Swedish captions for the standard RadMessageBox button ids, so dialogs such as the save
 * confirmation show localized buttons.
 */
using Telerik.WinControls;
namespace Raltalin.UI
{
    public class MyBGRadMessageLocalizationProvider : RadMessageLocalizationProvider
    {
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                // Abort and Cancel share one caption, so a dialog showing both cannot tell them
                // apart by text.
                case "Abort":
                    return "Avbryt";
                case "Cancel":
                    return "Avbryt";
                case "Ignore":
                    return "Ignorera";
                case "No":
                    return "Nej";
                case "OK":
                    return "OK";
                case "Retry":
                    return "Försök igen";
                case "Yes":
                    return "Ja";
            }
            // Any id not matched above gets the base provider's string.
            return base.GetLocalizedString(id);
        }
    }
}
