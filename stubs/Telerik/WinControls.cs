// Stand-in for Telerik UI for WinForms (Telerik.WinControls namespaces): the message box, its localization,
// the theme component and the element tree that the program's forms use. Written from the program's calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.Localization;

namespace Telerik.WinControls
{
    public enum RadMessageIcon { None, Info, Question, Error, Exclamation }

    public enum RadAutoSizeMode { FitToAvailableSize, WrapAroundChildren }

    /// <summary>A node of a control's element tree, as GetChildAt hands it back.</summary>
    public interface IRadElement
    {
        IRadElement GetChildAt(int index);
    }

    /// <summary>The root element of a control: holds the layout values the designers set.</summary>
    public class RootRadElement : IRadElement
    {
        public Size MinSize { get; set; }
        public Color ForeColor { get; set; }
        public RadAutoSizeMode AutoSizeMode { get; set; }
        public bool StretchHorizontally { get; set; }
        public bool StretchVertically { get; set; }
        public bool ApplyShapeToControl { get; set; }

        public IRadElement GetChildAt(int index)
        {
            // Real Telerik returns the child element at the given index. This stub ignores the
            // index and returns the root itself, so a chain such as GetChildAt(0).GetChildAt(1)
            // always ends on this object.
            return this;
        }
    }

    /// <summary>Button captions of the message box; the program replaces it with a Swedish provider.</summary>
    public class RadMessageLocalizationProvider
    {
        public virtual string GetLocalizedString(string id)
        {
            switch (id)
            {
                case "OK": return "OK";
                case "Cancel": return "Cancel";
                case "Yes": return "Yes";
                case "No": return "No";
                case "Abort": return "Abort";
                case "Retry": return "Retry";
                case "Ignore": return "Ignore";
            }
            return id;
        }
    }

    /// <summary>Removes the html markup that labels and message boxes may carry.</summary>
    public static class Markup
    {
        public static string ToPlainText(string text)
        {
            if (text == null) return null;
            text = Regex.Replace(text, @"<br\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);
            return Regex.Replace(text, "<[^>]*>", "");
        }
    }

    /// <summary>A modal message box with localized captions that returns the pressed button's result.</summary>
    public static class RadMessageBox
    {
        /// <summary>The stand-in has one look, so the theme name is not used.</summary>
        public static void SetThemeName(string themeName)
        {
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(null, text, caption, buttons, RadMessageIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using (var box = new MessageBoxForm(Markup.ToPlainText(text), caption, buttons, icon, defaultButton))
            {
                return owner == null ? box.ShowDialog() : box.ShowDialog(owner);
            }
        }

        /// <summary>The window of one message box.</summary>
        public class MessageBoxForm : Form
        {
            public MessageBoxForm(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton)
            {
                Text = caption;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterScreen;
                MinimizeBox = false;
                MaximizeBox = false;
                ShowInTaskbar = false;
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                Font = new Font("Calibri", 11F);
                var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, Padding = new Padding(12) };
                // Telerik draws the icon as an image. This stub only writes the icon's name in
                // brackets in front of the text.
                var prefix = icon == RadMessageIcon.None ? "" : "[" + icon + "]  ";
                layout.Controls.Add(new Label { Text = prefix + text, AutoSize = true, MaximumSize = new Size(600, 0), Margin = new Padding(0, 0, 0, 12) });
                var buttonPanel = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
                var results = ResultsOf(buttons);
                for (int i = 0; i < results.Length; i++)
                {
                    var button = new Button { Text = Caption(results[i]), DialogResult = results[i], AutoSize = true, MinimumSize = new Size(80, 0) };
                    buttonPanel.Controls.Add(button);
                    if (i == (int)defaultButton / 0x100)
                    {
                        AcceptButton = button;
                        Shown += delegate { button.Focus(); };
                    }
                    if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1)
                    {
                        CancelButton = button;
                    }
                }
                layout.Controls.Add(buttonPanel);
                Controls.Add(layout);
            }

            private static DialogResult[] ResultsOf(MessageBoxButtons buttons)
            {
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                    case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                    case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                    case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                    default: return new[] { DialogResult.OK };
                }
            }

            private static string Caption(DialogResult result)
            {
                var provider = LocalizationProvider<RadMessageLocalizationProvider>.CurrentProvider ?? new RadMessageLocalizationProvider();
                return provider.GetLocalizedString(result.ToString());
            }
        }
    }
}

namespace Telerik.WinControls.Localization
{
    public static class LocalizationProvider<T> where T : class
    {
        public static T CurrentProvider { get; set; }
    }
}

namespace Telerik.WinControls.Themes
{
    /// <summary>The Desert theme; the stand-in draws the plain Windows Forms look.</summary>
    public class DesertTheme : Component
    {
    }
}

namespace Telerik.WinControls.Primitives
{
    /// <summary>The text part of a label: its colour is the label's.</summary>
    public class TextPrimitive : IRadElement
    {
        private readonly Control mOwner;

        public TextPrimitive(Control owner)
        {
            mOwner = owner;
        }

        public bool TextWrap { get; set; }

        public Color ForeColor
        {
            get { return mOwner.ForeColor; }
            // In Telerik a TextPrimitive keeps its own ForeColor. Here, setting it recolours the
            // whole owning control.
            set { mOwner.ForeColor = value; }
        }

        public IRadElement GetChildAt(int index)
        {
            return this;
        }
    }
}
