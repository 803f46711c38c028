// Stand-in for DevExpress XtraBars (not available here): the bar manager, its popup menu and the bar
// items that VELVEMEX's main controls use. The popup menu is shown as a WinForms ContextMenuStrip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public enum BarItemVisibility
    {
        Always,
        Never
    }

    public class BarManager : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, PopupMenu> popupMenus = new Dictionary<Control, PopupMenu>();

        public BarManager(IContainer container)
        {
            container.Add(this);
            DockControls = new List<BarDockControl>();
            Items = new List<BarItem>();
        }

        public List<BarDockControl> DockControls { get; private set; }

        public DockManager DockManager { get; set; }

        public Control Form { get; set; }

        public List<BarItem> Items { get; private set; }

        public int MaxItemId { get; set; }

        /// <summary>
        /// A right click on the control shows the menu at the mouse. Giving the same control
        /// again replaces its menu; the click is still handled once.
        /// </summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            if (!popupMenus.ContainsKey(control))
            {
                control.MouseUp += new MouseEventHandler(Control_MouseUp);
            }
            popupMenus[control] = menu;
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Control control = (Control)sender;
                popupMenus[control].ShowPopup(control, e.Location);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip strip;

        public PopupMenu(IContainer container)
        {
            container.Add(this);
            LinksPersistInfo = new List<LinkPersistInfo>();
        }

        /// <summary>
        /// The menu's links, shown in this order.
        /// </summary>
        public List<LinkPersistInfo> LinksPersistInfo { get; private set; }

        public BarManager Manager { get; set; }

        public string Name { get; set; }

        public bool ShowCaption { get; set; }

        public event EventHandler Popup;

        /// <summary>
        /// Raises Popup first, so that its handlers can set the items' Visibility, then shows
        /// every link whose item is not Never as a menu entry at the given point of the control.
        /// </summary>
        internal void ShowPopup(Control control, Point location)
        {
            if (Popup != null)
            {
                Popup(this, EventArgs.Empty);
            }
            if (strip == null)
            {
                strip = new ContextMenuStrip();
            }
            ToolStripItem[] old_items = new ToolStripItem[strip.Items.Count];
            strip.Items.CopyTo(old_items, 0);
            strip.Items.Clear();
            foreach (ToolStripItem old_item in old_items)
            {
                old_item.Dispose();
            }
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                if (link.Item.Visibility == BarItemVisibility.Never)
                {
                    continue;
                }
                if (link.BeginGroup && strip.Items.Count > 0)
                {
                    strip.Items.Add(new ToolStripSeparator());
                }
                strip.Items.Add(link.Item.CreateMenuItem());
            }
            if (strip.Items.Count > 0)
            {
                strip.Show(control, location);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && strip != null)
            {
                strip.Dispose();
                strip = null;
            }
            base.Dispose(disposing);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        /// <summary>
        /// beginGroup puts a separator before the link.
        /// </summary>
        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }

        public bool BeginGroup { get; private set; }
    }

    public class BarItem
    {
        public string Caption { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public BarItemVisibility Visibility { get; set; }

        /// <summary>
        /// Raised with the item as sender when its menu entry is clicked.
        /// </summary>
        public event ItemClickEventHandler ItemClick;

        internal virtual ToolStripItem CreateMenuItem()
        {
            ToolStripMenuItem menu_item = new ToolStripMenuItem(Caption);
            menu_item.Click += delegate { OnClick(); };
            return menu_item;
        }

        internal virtual void OnClick()
        {
            if (ItemClick != null)
            {
                ItemClick(this, new ItemClickEventArgs(this));
            }
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarCheckItem : BarItem
    {
        private bool is_checked;

        public bool Checked
        {
            get { return is_checked; }
            set
            {
                if (is_checked != value)
                {
                    is_checked = value;
                    if (CheckedChanged != null)
                    {
                        CheckedChanged(this, new ItemClickEventArgs(this));
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the item as sender when Checked changes.
        /// </summary>
        public event ItemClickEventHandler CheckedChanged;

        internal override ToolStripItem CreateMenuItem()
        {
            ToolStripMenuItem menu_item = (ToolStripMenuItem)base.CreateMenuItem();
            menu_item.Checked = Checked;
            return menu_item;
        }

        // A click toggles the check.
        internal override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
        }
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }

        // Text only: a static item does not react to clicks.
        internal override ToolStripItem CreateMenuItem()
        {
            return new ToolStripLabel(Caption);
        }
    }

    public class BarSubItem : BarItem
    {
    }

    public class BarLinkContainerItem : BarItem
    {
    }

    /// <summary>
    /// Holds the place of a bar's dock area on the form; nothing is docked in it here.
    /// </summary>
    public class BarDockControl : Control
    {
    }

    public enum BarDockStyle
    {
        None,
        Left,
        Top,
        Right,
        Bottom
    }

    public enum BarCanDockStyle
    {
        Left,
        Top,
        Right,
        Bottom
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }

        public bool DrawDragBorder { get; set; }

        public bool UseWholeRow { get; set; }
    }

    /// <summary>
    /// A bar's settings; the first commit creates one, adds it to no manager and hides it.
    /// </summary>
    public class Bar
    {
        public Bar()
        {
            OptionsBar = new BarOptions();
        }

        public string BarName { get; set; }

        public BarCanDockStyle CanDockStyle { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public BarOptions OptionsBar { get; private set; }

        public string Text { get; set; }

        public bool Visible { get; set; }
    }
}
