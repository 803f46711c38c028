// Stand-in for DevExpress XtraEditors (not available here): the user control, panel, splitter and
// checked list box that VELVEMEX's main controls use, built on their WinForms counterparts, and the
// repository items its tree lists are given.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SplitterControl : Splitter
    {
    }

    /// <summary>
    /// A list of CheckedListBoxItem, each drawn with a check box before its value. A click
    /// toggles an item's check when CheckOnClick is set, or else when it lands on the check box;
    /// the toggle comes after MouseUp and raises ItemCheck.
    /// </summary>
    public class CheckedListBoxControl : ListBox, ISupportInitialize
    {
        private const int CheckBoxWidth = 15;
        private int press_index = -1;

        public CheckedListBoxControl()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            Items = new CheckedListBoxItemCollection(this);
        }

        public new CheckedListBoxItemCollection Items { get; private set; }

        public bool CheckOnClick { get; set; }

        public event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;

        internal ListBox.ObjectCollection BaseItems
        {
            get { return base.Items; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < base.Items.Count)
            {
                CheckedListBoxItem item = (CheckedListBoxItem)base.Items[e.Index];
                ButtonState state = ButtonState.Flat;
                if (item.CheckState == CheckState.Checked)
                {
                    state |= ButtonState.Checked;
                }
                else if (item.CheckState == CheckState.Indeterminate)
                {
                    state |= ButtonState.Checked | ButtonState.Inactive;
                }
                int size = Math.Min(CheckBoxWidth - 2, e.Bounds.Height - 2);
                ControlPaint.DrawCheckBox(e.Graphics, e.Bounds.X + 1, e.Bounds.Y + (e.Bounds.Height - size) / 2, size, size, state);
                Rectangle text_bounds = new Rectangle(e.Bounds.X + CheckBoxWidth + 2, e.Bounds.Y, e.Bounds.Width - CheckBoxWidth - 2, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, text_bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            press_index = IndexFromPoint(e.Location);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Only a press and release on the same item is a click; a drag between items is not.
            if (e.Button == MouseButtons.Left && press_index != -1 && press_index < base.Items.Count
                && IndexFromPoint(e.Location) == press_index && (CheckOnClick || e.X < CheckBoxWidth))
            {
                CheckedListBoxItem item = Items[press_index];
                item.CheckState = item.CheckState == CheckState.Unchecked ? CheckState.Checked : CheckState.Unchecked;
                if (ItemCheck != null)
                {
                    ItemCheck(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(press_index, item.CheckState));
                }
            }
            press_index = -1;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);

    /// <summary>
    /// Tells which item's check changed and its new state.
    /// </summary>
    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state)
        {
            Index = index;
            State = state;
        }

        public int Index { get; private set; }

        public CheckState State { get; private set; }
    }

    /// <summary>
    /// An entry of a CheckedListBoxControl: a value, shown by its text, and a check state.
    /// </summary>
    public class CheckedListBoxItem
    {
        private CheckState check_state;
        internal CheckedListBoxControl owner;

        public CheckedListBoxItem(object value, CheckState checkState)
        {
            Value = value;
            check_state = checkState;
        }

        public object Value { get; set; }

        public CheckState CheckState
        {
            get { return check_state; }
            set
            {
                check_state = value;
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }
        }

        public override string ToString()
        {
            return Value == null ? "" : Value.ToString();
        }
    }

    /// <summary>
    /// The items of a CheckedListBoxControl, kept in its list box. An object that is not a
    /// CheckedListBoxItem is added as the value of a new unchecked item.
    /// </summary>
    public class CheckedListBoxItemCollection
    {
        private readonly CheckedListBoxControl owner;

        internal CheckedListBoxItemCollection(CheckedListBoxControl owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return owner.BaseItems.Count; }
        }

        public CheckedListBoxItem this[int index]
        {
            get { return (CheckedListBoxItem)owner.BaseItems[index]; }
        }

        public int Add(object value)
        {
            return owner.BaseItems.Add(ToItem(value));
        }

        public int Add(object value, bool isChecked)
        {
            return Add(new CheckedListBoxItem(value, isChecked ? CheckState.Checked : CheckState.Unchecked));
        }

        public void AddRange(CheckedListBoxItem[] items)
        {
            foreach (CheckedListBoxItem item in items)
            {
                Add(item);
            }
        }

        public void Insert(int index, object value)
        {
            owner.BaseItems.Insert(index, ToItem(value));
        }

        public void RemoveAt(int index)
        {
            owner.BaseItems.RemoveAt(index);
        }

        public void Clear()
        {
            owner.BaseItems.Clear();
        }

        private CheckedListBoxItem ToItem(object value)
        {
            CheckedListBoxItem item = value as CheckedListBoxItem;
            if (item == null)
            {
                item = new CheckedListBoxItem(value, CheckState.Unchecked);
            }
            item.owner = owner;
            return item;
        }
    }

    public class EditorButton
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings of an in-cell editor given to a tree list; the tree list here draws cells as
    /// text and keeps these as they are given.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public bool AutoHeight { get; set; }

        public bool ReadOnly { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public RepositoryItemButtonEdit()
        {
            Buttons = new List<EditorButton>();
        }

        public List<EditorButton> Buttons { get; private set; }
    }
}
