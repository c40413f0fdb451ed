using Telerik.WinControls.UI;

namespace Raltalin.UI
{
    /// <summary>Shows a print, a plain text, read-only in a monospaced box.</summary>
    public partial class ReportViewerForm : RadForm
    {
        public ReportViewerForm(string pReport)
        {
            InitializeComponent();
            txtReport.Text = pReport.Replace("\r\n", "\n").Replace("\n", "\r\n");
            txtReport.Select(0, 0);
        }
    }
}
