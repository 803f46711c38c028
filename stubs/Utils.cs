// Stand-in for DevExpress Utils (not available here): the tooltip controller that shows a hint at
// the mouse, and the appearance a tree list cell is drawn with.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        public Font Font { get; set; }
    }

    public class ToolTipController : Component
    {
        private HintWindow hint_window;

        public ToolTipController(IContainer container)
        {
            container.Add(this);
        }

        public bool Rounded { get; set; }

        public bool ShowBeak { get; set; }

        // The callers give no super tip (null) to any control, so there is nothing to keep.
        public void SetSuperTip(Control control, object superTip)
        {
        }

        /// <summary>
        /// Shows the text in a hint window just below and right of the mouse pointer, or moves the
        /// hint already shown there with its new text.
        /// </summary>
        public void ShowHint(string text)
        {
            if (hint_window == null)
            {
                hint_window = new HintWindow();
            }
            hint_window.ShowText(text, Cursor.Position + new Size(12, 20));
        }

        public void HideHint()
        {
            if (hint_window != null)
            {
                hint_window.Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && hint_window != null)
            {
                hint_window.Dispose();
                hint_window = null;
            }
            base.Dispose(disposing);
        }

        private class HintWindow : Form
        {
            private readonly Label label;

            public HintWindow()
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                TopMost = true;
                BackColor = SystemColors.Info;
                label = new Label();
                label.AutoSize = true;
                label.ForeColor = SystemColors.InfoText;
                label.Padding = new Padding(4);
                Controls.Add(label);
            }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }

            public void ShowText(string text, Point location)
            {
                label.Text = text;
                Size = label.PreferredSize;
                Location = location;
                if (!Visible)
                {
                    Show();
                }
            }
        }
    }
}
