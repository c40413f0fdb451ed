// Stand-in for Telerik UI for WinForms (Telerik.WinControls.UI): thin subclasses of the Windows Forms controls
// with the members the program's forms use. Written from the program's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// ThemeName is only stored here and no theme is applied, unlike Telerik, where it selects the
    /// form's look. BeginInit and EndInit do nothing.
    /// </summary>
    public class RadForm : Form, ISupportInitialize
    {
        private readonly RootRadElement mRootElement = new RootRadElement();
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get { return mRootElement; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadButton : Button, ISupportInitialize
    {
        private readonly RootRadElement mRootElement = new RootRadElement();
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get { return mRootElement; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A text box that shows its NullText in grey while it is empty.</summary>
    public class RadTextBox : TextBox, ISupportInitialize
    {
        private readonly RootRadElement mRootElement = new RootRadElement();
        private readonly Label mNullLabel = new Label { ForeColor = Color.Gray, Dock = DockStyle.Fill, Visible = false };

        public RadTextBox()
        {
            Controls.Add(mNullLabel);
            mNullLabel.Click += delegate { Focus(); };
        }

        public string ThemeName { get; set; }
        public RootRadElement RootElement { get { return mRootElement; } }

        public string NullText
        {
            get { return mNullLabel.Text; }
            set { mNullLabel.Text = value; ShowNullText(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            ShowNullText();
            base.OnTextChanged(e);
        }

        private void ShowNullText()
        {
            mNullLabel.Visible = TextLength == 0 && !string.IsNullOrEmpty(mNullLabel.Text);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A label; html markup in its text is shown as plain text.</summary>
    public class RadLabel : Label, ISupportInitialize
    {
        private readonly RootRadElement mRootElement = new RootRadElement();
        private RadLabelElement mLabelElement;

        public string ThemeName { get; set; }
        public RootRadElement RootElement { get { return mRootElement; } }
        public bool TextWrap { get; set; }

        public override string Text
        {
            get { return base.Text; }
            // This stub turns markup into plain text, unlike Telerik's RadLabel, which can render
            // its html-like formatting.
            set { base.Text = Markup.ToPlainText(value); }
        }

        public IRadElement GetChildAt(int index)
        {
            // The index is ignored and the same element is returned on every call, unlike Telerik,
            // which returns the root element's child at that index.
            return mLabelElement ?? (mLabelElement = new RadLabelElement(this));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A label element: an item of a status strip, or the element that carries a RadLabel's text.</summary>
    public class RadLabelElement : ToolStripStatusLabel, IRadElement
    {
        private readonly Control mOwner;

        public RadLabelElement()
        {
        }

        public RadLabelElement(Control owner)
        {
            mOwner = owner;
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (mOwner != null) mOwner.Text = value;
            }
        }

        public IRadElement GetChildAt(int index)
        {
            // The index is ignored and a new TextPrimitive is made on every call, unlike Telerik,
            // which returns the existing child at that index.
            return new TextPrimitive(mOwner);
        }
    }

    public class RadButtonElement : ToolStripButton
    {
    }

    public class RadStatusStrip : StatusStrip, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadMenuItem : ToolStripMenuItem
    {
    }

    public class RadMenuComboItem : ToolStripComboBox
    {
    }

    public class StateChangedEventArgs : EventArgs
    {
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        private readonly RootRadElement mRootElement = new RootRadElement();
        /// <summary>
        /// The StateChangedEventArgs raised here carry no toggle state, unlike Telerik's, which
        /// report the new ToggleState.
        /// </summary>
        public event EventHandler<StateChangedEventArgs> ToggleStateChanged;
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get { return mRootElement; } }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (ToggleStateChanged != null) ToggleStateChanged(this, new StateChangedEventArgs());
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadRadioButton : RadioButton, ISupportInitialize
    {
        private readonly RootRadElement mRootElement = new RootRadElement();
        public event EventHandler<StateChangedEventArgs> ToggleStateChanged;
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get { return mRootElement; } }

        public bool IsChecked
        {
            get { return Checked; }
            set { Checked = value; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (ToggleStateChanged != null) ToggleStateChanged(this, new StateChangedEventArgs());
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadComboBoxItem
    {
        public RadComboBoxItem()
        {
        }

        public RadComboBoxItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>A drop-down list of RadComboBoxItem whose selection is also reached by item text.</summary>
    public class RadComboBox : ComboBox, ISupportInitialize
    {
        private readonly RootRadElement mRootElement = new RootRadElement();

        public RadComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public string ThemeName { get; set; }
        public RootRadElement RootElement { get { return mRootElement; } }
        /// <summary>
        /// Only stored; this stub does no autocompletion, unlike Telerik.
        /// </summary>
        public new AutoCompleteMode AutoCompleteMode { get; set; }

        /// <summary>The text of the selected item, empty when none is selected.</summary>
        public new string SelectedText
        {
            get { return SelectedItem == null ? "" : SelectedItem.ToString(); }
        }

        /// <summary>Setting a string selects the item with that text, or nothing when no item has it.</summary>
        public new object SelectedItem
        {
            get { return base.SelectedItem; }
            set
            {
                var text = value as string;
                if (text == null)
                {
                    base.SelectedItem = value;
                    return;
                }
                SelectedIndex = -1;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].ToString() == text) SelectedIndex = i;
                }
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class DateTimePickerElement
    {
        public DateTime NullDate { get; set; }
    }

    public class RadDateTimePicker : DateTimePicker, ISupportInitialize
    {
        private readonly RootRadElement mRootElement = new RootRadElement();
        private readonly DateTimePickerElement mElement = new DateTimePickerElement();
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get { return mRootElement; } }
        /// <summary>
        /// Culture, like NullDate, is only stored here and the displayed date uses neither, unlike
        /// Telerik, which formats and shows dates by them.
        /// </summary>
        public CultureInfo Culture { get; set; }
        public DateTimePickerElement DateTimePickerElement { get { return mElement; } }

        public DateTime NullDate
        {
            get { return mElement.NullDate; }
            set { mElement.NullDate = value; }
        }

        /// <summary>Text that is not a date (such as a designer's default name) leaves the value as it is.</summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                DateTime date;
                if (DateTime.TryParse(value, out date)) Value = date;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadSpinEditor : NumericUpDown
    {
        public string ThemeName { get; set; }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        private readonly RootRadElement mRootElement = new RootRadElement();
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get { return mRootElement; } }
        /// <summary>
        /// The header and footer image properties are only stored and nothing is drawn from them,
        /// unlike Telerik's group box.
        /// </summary>
        public Image HeaderImage { get; set; }
        public int HeaderImageIndex { get; set; }
        public string HeaderImageKey { get; set; }
        public int FooterImageIndex { get; set; }
        public string FooterImageKey { get; set; }
        public Padding HeaderMargin { get; set; }
        public TextImageRelation HeaderTextImageRelation { get; set; }

        public string HeaderText
        {
            get { return Text; }
            set { Text = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadTreeNode : TreeNode
    {
        public RadTreeNode()
        {
        }

        public RadTreeNode(string text) : base(text)
        {
        }

        public new RadTreeNodeCollection Nodes
        {
            get { return new RadTreeNodeCollection(base.Nodes); }
        }
    }

    /// <summary>The nodes of a tree or of a node, as RadTreeNode.</summary>
    public class RadTreeNodeCollection : IEnumerable<RadTreeNode>
    {
        private readonly TreeNodeCollection mNodes;

        public RadTreeNodeCollection(TreeNodeCollection nodes)
        {
            mNodes = nodes;
        }

        public RadTreeNode this[int index]
        {
            get { return (RadTreeNode)mNodes[index]; }
        }

        public int Count
        {
            get { return mNodes.Count; }
        }

        public void Add(RadTreeNode node)
        {
            mNodes.Add(node);
        }

        public void AddRange(params RadTreeNode[] nodes)
        {
            mNodes.AddRange(nodes);
        }

        public IEnumerator<RadTreeNode> GetEnumerator()
        {
            foreach (TreeNode node in mNodes) yield return (RadTreeNode)node;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RadTreeViewCancelEventArgs : CancelEventArgs
    {
        public RadTreeViewCancelEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeNode Node { get; private set; }
    }

    /// <summary>
    /// A tree of RadTreeNode. Selected follows every change of selection; NodeExpandedChanging is asked
    /// before the user expands or collapses a node, not for ExpandAll.
    /// </summary>
    public class RadTreeView : TreeView, ISupportInitialize
    {
        private bool mExpandingAll;

        public event EventHandler Selected;
        public event EventHandler<RadTreeViewCancelEventArgs> NodeExpandedChanging;
        public string ThemeName { get; set; }

        public new RadTreeNodeCollection Nodes
        {
            get { return new RadTreeNodeCollection(base.Nodes); }
        }

        public new RadTreeNode SelectedNode
        {
            get { return (RadTreeNode)base.SelectedNode; }
            set { base.SelectedNode = value; }
        }

        public new void ExpandAll()
        {
            mExpandingAll = true;
            try
            {
                base.ExpandAll();
            }
            finally
            {
                mExpandingAll = false;
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (Selected != null) Selected(this, EventArgs.Empty);
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            AskExpandedChanging(e);
            base.OnBeforeExpand(e);
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            AskExpandedChanging(e);
            base.OnBeforeCollapse(e);
        }

        private void AskExpandedChanging(TreeViewCancelEventArgs e)
        {
            if (mExpandingAll || NodeExpandedChanging == null) return;
            var args = new RadTreeViewCancelEventArgs((RadTreeNode)e.Node);
            NodeExpandedChanging(this, args);
            e.Cancel = args.Cancel;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
