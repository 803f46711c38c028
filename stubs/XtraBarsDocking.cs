// Stand-in for DevExpress XtraBars.Docking (not available here): dock panels built on WinForms
// panels. A panel shows its Text as a title over its controls and docks where its Dock says; the
// panels inside a panel are tabs, of which ActiveChild is shown; an auto-hide container is a strip
// that shows or hides its panels when clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle
    {
        Float,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }

    public enum DockVisibility
    {
        Visible,
        Hidden,
        AutoHide
    }

    /// <summary>
    /// Keeps the form's panel lists; the panels themselves are placed by the form's own controls.
    /// </summary>
    public class DockManager : Component, ISupportInitialize
    {
        public DockManager(IContainer container)
        {
            container.Add(this);
            AutoHideContainers = new List<AutoHideContainer>();
            HiddenPanels = new List<DockPanel>();
            RootPanels = new List<DockPanel>();
            TopZIndexControls = new List<string>();
        }

        public Control Form { get; set; }

        public List<AutoHideContainer> AutoHideContainers { get; private set; }

        public List<DockPanel> HiddenPanels { get; private set; }

        public List<DockPanel> RootPanels { get; private set; }

        public List<string> TopZIndexControls { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class DockPanelOptions
    {
        public bool ShowCloseButton { get; set; }
    }

    /// <summary>
    /// The panel inside a DockPanel that holds the panel's controls; it fills the panel under
    /// the title.
    /// </summary>
    public class ControlContainer : Panel
    {
    }

    public class DockPanel : Panel
    {
        private readonly Label caption;
        private readonly ToolStrip tabs;
        private DockingStyle dock = DockingStyle.Float;
        private DockVisibility visibility = DockVisibility.Visible;
        private DockPanel active_child;

        public DockPanel()
        {
            Options = new DockPanelOptions();
            caption = new Label();
            caption.Dock = DockStyle.Top;
            caption.Height = 20;
            caption.TextAlign = ContentAlignment.MiddleLeft;
            caption.BackColor = SystemColors.ActiveCaption;
            caption.ForeColor = SystemColors.ActiveCaptionText;
            tabs = new ToolStrip();
            tabs.Dock = DockStyle.Bottom;
            tabs.GripStyle = ToolStripGripStyle.Hidden;
            tabs.Visible = false;
            Controls.Add(caption);
            Controls.Add(tabs);
        }

        public Guid ID { get; set; }

        public DockPanelOptions Options { get; private set; }

        public DockingStyle SavedDock { get; set; }

        public int SavedIndex { get; set; }

        public bool FloatVertical { get; set; }

        public bool Tabbed { get; set; }

        /// <summary>
        /// Where the panel docks in its parent; Float leaves it where it is.
        /// </summary>
        public new DockingStyle Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                switch (value)
                {
                    case DockingStyle.Top:
                        base.Dock = DockStyle.Top;
                        break;
                    case DockingStyle.Bottom:
                        base.Dock = DockStyle.Bottom;
                        break;
                    case DockingStyle.Left:
                        base.Dock = DockStyle.Left;
                        break;
                    case DockingStyle.Right:
                        base.Dock = DockStyle.Right;
                        break;
                    case DockingStyle.Fill:
                        base.Dock = DockStyle.Fill;
                        break;
                    default:
                        base.Dock = DockStyle.None;
                        break;
                }
            }
        }

        /// <summary>
        /// Hidden hides the panel and Visible shows it; an AutoHide panel is shown and hidden by
        /// its AutoHideContainer.
        /// </summary>
        public DockVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                if (value == DockVisibility.Hidden)
                {
                    Visible = false;
                }
                else if (value == DockVisibility.Visible)
                {
                    Visible = true;
                }
            }
        }

        /// <summary>
        /// The tab shown among the panels inside this one; the others are hidden.
        /// </summary>
        public DockPanel ActiveChild
        {
            get { return active_child; }
            set
            {
                active_child = value;
                foreach (Control control in Controls)
                {
                    DockPanel child = control as DockPanel;
                    if (child != null)
                    {
                        child.Visible = child == value;
                    }
                }
                foreach (ToolStripItem tab in tabs.Items)
                {
                    ((ToolStripButton)tab).Checked = tab.Tag == value;
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            caption.Text = Text;
            base.OnTextChanged(e);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is ControlContainer)
            {
                // Docked last, so it fills what the title leaves.
                e.Control.Dock = DockStyle.Fill;
                e.Control.BringToFront();
            }
            DockPanel child = e.Control as DockPanel;
            if (child != null)
            {
                // A panel holding panels shows their titles and a tab for each instead of its own.
                caption.Visible = false;
                tabs.Visible = true;
                child.BringToFront();
                ToolStripButton tab = new ToolStripButton(child.Text);
                tab.Tag = child;
                tab.Click += delegate { ActiveChild = child; };
                child.TextChanged += delegate { tab.Text = child.Text; };
                tabs.Items.Add(tab);
                if (active_child == null)
                {
                    active_child = child;
                }
                ActiveChild = active_child;
            }
        }
    }

    /// <summary>
    /// The strip at a form edge for auto-hide panels: it shows their titles; a click on it shows
    /// the panels beside the strip, and another click hides them again.
    /// </summary>
    public class AutoHideContainer : Panel
    {
        private const int StripWidth = 20;
        private bool expanded;

        public AutoHideContainer()
        {
            Padding = new Padding(0, 0, StripWidth, 0);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Visible = expanded;
        }

        protected override void OnClick(EventArgs e)
        {
            expanded = !expanded;
            int width = 0;
            foreach (Control control in Controls)
            {
                control.Visible = expanded;
                width = Math.Max(width, control.Width);
            }
            Width = StripWidth + (expanded ? width : 0);
            Invalidate();
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string titles = "";
            foreach (Control control in Controls)
            {
                titles += control.Text + " ";
            }
            using (StringFormat format = new StringFormat(StringFormatFlags.DirectionVertical))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(titles, Font, brush, new RectangleF(Width - StripWidth, 0, StripWidth, Height), format);
            }
        }
    }
}
