// Stand-in for the DevExpress editors, tabs, rich text and look-and-feel parts that 004_CaldeVan
// calls; DevExpress can't be had here. Plain Windows Forms controls do the work; skins are kept
// and ignored.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
    }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraRichEdit;

    public class EditorButtonCollection
    {
        internal event Action<EditorButton> Added;

        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons)
                Added?.Invoke(button);
        }
    }

    public class RepositoryItemPopupContainerEdit : ISupportInitialize
    {
        internal event EventHandler Initialized;

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public bool CloseOnLostFocus { get; set; } = true;
        public PopupContainerControl PopupControl { get; set; }

        public void BeginInit() { }
        public void EndInit() { Initialized?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Shows a cell's HTML as its plain text.</summary>
    public class RepositoryItemRichTextEdit
    {
        /// <summary>
        /// Cells show their text with the tags stripped, whereas the DevExpress rich text editor
        /// renders the HTML's formatting.
        /// </summary>
        public DocumentFormat DocumentFormat { get; set; } = DocumentFormat.PlainText;

        internal string Display(object value)
        {
            string text = Convert.ToString(value);
            return DocumentFormat == DocumentFormat.Html ? RichEditControl.HtmlToText(text) : text;
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Repository;

    /// <summary>The panel that a PopupContainerEdit drops down.</summary>
    public class PopupContainerControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Shows EditValue, and a drop-down button that opens Properties.PopupControl.</summary>
    public class PopupContainerEdit : UserControl
    {
        private readonly Label display = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private Form popup;
        private object editValue;

        public PopupContainerEdit()
        {
            Controls.Add(display);
            Properties.Buttons.Added += button =>
            {
                Button dropDown = new Button { Dock = DockStyle.Right, Width = 24, Text = "\u25BC" };
                dropDown.Click += (sender, e) => TogglePopup();
                Controls.Add(dropDown);
            };
            Properties.Initialized += (sender, e) =>
            {
                if (Properties.Appearance.Options.UseFont && Properties.Appearance.Font != null)
                    Font = Properties.Appearance.Font;
            };
        }

        public RepositoryItemPopupContainerEdit Properties { get; } = new RepositoryItemPopupContainerEdit();

        public object EditValue
        {
            get { return editValue; }
            set { editValue = value; display.Text = Convert.ToString(value); }
        }

        private void TogglePopup()
        {
            if (popup != null && popup.Visible)
            {
                popup.Hide();
                return;
            }
            PopupContainerControl content = Properties.PopupControl;
            if (content == null)
                return;
            if (popup == null)
            {
                popup = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    ShowInTaskbar = false,
                    StartPosition = FormStartPosition.Manual,
                    ClientSize = content.Size,
                };
                content.Dock = DockStyle.Fill;
                popup.Controls.Add(content);
                if (Properties.CloseOnLostFocus)
                    popup.Deactivate += (sender, e) => popup.Hide();
            }
            popup.Location = PointToScreen(new Point(0, Height));
            popup.Show(FindForm());
        }
    }
}

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { PlainText, Html }

    public class MailMergeOptions
    {
        public bool KeepLastParagraph { get; set; }
    }

    public class RichEditControlOptions
    {
        public MailMergeOptions MailMerge { get; } = new MailMergeOptions();
    }

    /// <summary>Shows HtmlText as text and gives the HTML back.</summary>
    public class RichEditControl : RichTextBox
    {
        private string html;

        public RichEditControlOptions Options { get; } = new RichEditControlOptions();

        public string HtmlText
        {
            // DevExpress exports the current content as a full HTML document; this stub instead
            // returns the HTML exactly as it was set, or the HTML-encoded plain text once Text has
            // been set.
            get { return html ?? WebUtility.HtmlEncode(Text); }
            set
            {
                base.Text = HtmlToText(value);
                html = value;
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                html = null;
                base.Text = value;
            }
        }

        internal static string HtmlToText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            string text = Regex.Replace(html, @"<\s*(br|/p|/div|/li)\s*/?>", "\n", RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
        }
    }
}

namespace DevExpress.XtraTab
{
    using DevExpress.LookAndFeel;

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XtraTabPage : TabPage
    {
    }
}
