// Stand-in for DevExpress XtraTreeList (not available here): a tree list drawn on a WinForms
// scrollable control. It shows its nodes under its column headers, one row per shown node, each
// with an expand button, a state image and its column values; it keeps the focused and selected
// nodes, tells which node and part a point hits, and drags a node with DoDragDrop when
// OptionsBehavior.DragNodes is set (the TreeListNode is the drag data).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Nodes are drawn in OnPaint from GetRows, a depth-first list of the shown nodes, each with
    /// its depth. CalcHitInfo maps a point back onto that same list by header height, row height
    /// and indent, so painting and hit testing agree only while both use the same constants. Every
    /// change to nodes or expansion goes through Changed, which resizes the scroll area and
    /// repaints, unless a BeginUpdate is still open. A left press focuses and selects a single node
    /// and remembers it, so that a later move can start dragging it.
    /// </summary>
    public enum HitInfoType
    {
        None,
        Column,
        Button,
        StateImage,
        Cell
    }

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(TreeListNode node, HitInfoType hitInfoType)
        {
            Node = node;
            HitInfoType = hitInfoType;
        }

        public TreeListNode Node { get; private set; }

        public HitInfoType HitInfoType { get; private set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    /// <summary>
    /// Raised before a cell is drawn; the cell's text is drawn with Appearance.Font.
    /// </summary>
    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        internal CustomDrawNodeCellEventArgs(TreeListNode node, AppearanceObject appearance)
        {
            Node = node;
            Appearance = appearance;
        }

        public TreeListNode Node { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);

    /// <summary>
    /// Raised before a node's state image is drawn; NodeImageIndex picks the image of
    /// StateImageList, -1 draws none.
    /// </summary>
    public class GetStateImageEventArgs : EventArgs
    {
        internal GetStateImageEventArgs(TreeListNode node)
        {
            Node = node;
            NodeImageIndex = -1;
        }

        public TreeListNode Node { get; private set; }

        public int NodeImageIndex { get; set; }
    }

    /// <summary>
    /// Only DragNodes is read in this stub. The other flags are stored and change nothing, unlike
    /// the DevExpress tree list, where they change its behavior.
    /// </summary>
    public class TreeListOptionsBehavior
    {
        public bool AutoChangeParent { get; set; }

        public bool CloseEditorOnLostFocus { get; set; }

        public bool DragNodes { get; set; }

        public bool KeepSelectedOnClick { get; set; }

        public bool ShowToolTips { get; set; }

        public bool SmartMouseHover { get; set; }
    }

    /// <summary>
    /// The selected nodes, drawn highlighted.
    /// </summary>
    public class TreeListMultiSelection
    {
        private readonly TreeList tree_list;
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();

        internal TreeListMultiSelection(TreeList treeList)
        {
            tree_list = treeList;
        }

        public void Add(TreeListNode node)
        {
            nodes.Add(node);
            tree_list.Invalidate();
        }

        public void Clear()
        {
            nodes.Clear();
            tree_list.Invalidate();
        }

        internal bool Contains(TreeListNode node)
        {
            return nodes.Contains(node);
        }
    }

    public class TreeList : ScrollableControl, ISupportInitialize
    {
        private const int RowHeight = 18;
        private const int HeaderHeight = 20;
        private const int Indent = 16;
        private int update_count;
        private TreeListNode focused_node;
        private TreeListNode drag_node;
        private Point drag_start;

        public TreeList()
        {
            Columns = new List<TreeListColumn>();
            Nodes = new List<TreeListNode>();
            RepositoryItems = new List<RepositoryItem>();
            OptionsBehavior = new TreeListOptionsBehavior();
            Selection = new TreeListMultiSelection(this);
            AutoScroll = true;
            BackColor = SystemColors.Window;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public List<TreeListColumn> Columns { get; private set; }

        /// <summary>
        /// The top-level nodes.
        /// </summary>
        public List<TreeListNode> Nodes { get; private set; }

        /// <summary>
        /// Repository items are only kept here, and cells never open an editor, whereas the
        /// DevExpress tree list edits cells in place with the column's editor.
        /// </summary>
        public List<RepositoryItem> RepositoryItems { get; private set; }

        public TreeListOptionsBehavior OptionsBehavior { get; private set; }

        public TreeListMultiSelection Selection { get; private set; }

        public ImageList StateImageList { get; set; }

        public TreeListNode FocusedNode
        {
            get { return focused_node; }
            set
            {
                focused_node = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A handler here can only change Appearance.Font, and the stub then draws the text itself.
        /// The DevExpress event's arguments also let a handler paint the cell and mark it handled.
        /// </summary>
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;

        public event GetStateImageEventHandler GetStateImage;

        /// <summary>
        /// Adds a node with the given column values under parentNode, or at the top when it is
        /// null, and returns it.
        /// </summary>
        public TreeListNode AppendNode(object[] nodeData, TreeListNode parentNode, object tag)
        {
            TreeListNode node = new TreeListNode(this, nodeData, tag);
            if (parentNode == null)
            {
                Nodes.Add(node);
            }
            else
            {
                parentNode.Nodes.Add(node);
            }
            Changed();
            return node;
        }

        public void ClearNodes()
        {
            Nodes.Clear();
            Selection.Clear();
            focused_node = null;
            Changed();
        }

        public void BeginUpdate()
        {
            update_count++;
        }

        public void EndUpdate()
        {
            update_count--;
            Changed();
        }

        public void BeginUnboundLoad()
        {
            BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            EndUpdate();
        }

        /// <summary>
        /// Tells which node a point of the control is on, and whether it is on the node's expand
        /// button, its state image or a cell; a point on the headers is Column.
        /// </summary>
        public TreeListHitInfo CalcHitInfo(Point point)
        {
            int y = point.Y - AutoScrollPosition.Y;
            if (y < HeaderHeight)
            {
                return new TreeListHitInfo(null, HitInfoType.Column);
            }
            List<KeyValuePair<TreeListNode, int>> rows = GetRows();
            int row = (y - HeaderHeight) / RowHeight;
            if (row >= rows.Count)
            {
                return new TreeListHitInfo(null, HitInfoType.None);
            }
            TreeListNode node = rows[row].Key;
            int x = point.X - AutoScrollPosition.X - rows[row].Value * Indent;
            if (x >= 0 && x < Indent && node.Nodes.Count > 0)
            {
                return new TreeListHitInfo(node, HitInfoType.Button);
            }
            if (x >= Indent && x < Indent + StateImageWidth())
            {
                return new TreeListHitInfo(node, HitInfoType.StateImage);
            }
            return new TreeListHitInfo(node, HitInfoType.Cell);
        }

        internal void Changed()
        {
            if (update_count > 0)
            {
                return;
            }
            AutoScrollMinSize = new Size(0, HeaderHeight + GetRows().Count * RowHeight);
            Invalidate();
        }

        // The shown nodes in order, each with its depth.
        private List<KeyValuePair<TreeListNode, int>> GetRows()
        {
            List<KeyValuePair<TreeListNode, int>> rows = new List<KeyValuePair<TreeListNode, int>>();
            AddRows(rows, Nodes, 0);
            return rows;
        }

        private void AddRows(List<KeyValuePair<TreeListNode, int>> rows, List<TreeListNode> nodes, int level)
        {
            foreach (TreeListNode node in nodes)
            {
                rows.Add(new KeyValuePair<TreeListNode, int>(node, level));
                if (node.Expanded)
                {
                    AddRows(rows, node.Nodes, level + 1);
                }
            }
        }

        private int StateImageWidth()
        {
            return StateImageList == null ? 0 : StateImageList.ImageSize.Width;
        }

        private List<TreeListColumn> GetVisibleColumns()
        {
            List<TreeListColumn> columns = new List<TreeListColumn>();
            foreach (TreeListColumn column in Columns)
            {
                if (column.Visible)
                {
                    columns.Add(column);
                }
            }
            columns.Sort(delegate (TreeListColumn a, TreeListColumn b) { return a.VisibleIndex.CompareTo(b.VisibleIndex); });
            return columns;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int x0 = AutoScrollPosition.X;
            int y0 = AutoScrollPosition.Y;
            List<TreeListColumn> columns = GetVisibleColumns();
            int[] lefts = new int[columns.Count];
            int[] widths = new int[columns.Count];
            int left = x0;
            for (int i = 0; i < columns.Count; i++)
            {
                lefts[i] = left;
                // The last column takes the rest of the width.
                widths[i] = i == columns.Count - 1 ? Math.Max(columns[i].Width, ClientSize.Width - left) : columns[i].Width;
                left += widths[i];
                Rectangle header = new Rectangle(lefts[i], y0, widths[i], HeaderHeight);
                g.FillRectangle(SystemBrushes.Control, header);
                g.DrawRectangle(SystemPens.ControlDark, header.X, header.Y, header.Width - 1, header.Height - 1);
                TextRenderer.DrawText(g, columns[i].Caption, Font, header, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
            }
            List<KeyValuePair<TreeListNode, int>> rows = GetRows();
            for (int r = 0; r < rows.Count; r++)
            {
                TreeListNode node = rows[r].Key;
                int y = y0 + HeaderHeight + r * RowHeight;
                if (y + RowHeight < 0 || y > ClientSize.Height)
                {
                    continue;
                }
                Color fore_color = ForeColor;
                if (Selection.Contains(node) || node == focused_node)
                {
                    g.FillRectangle(SystemBrushes.Highlight, x0, y, Math.Max(left - x0, ClientSize.Width), RowHeight);
                    fore_color = SystemColors.HighlightText;
                }
                for (int i = 0; i < columns.Count; i++)
                {
                    Rectangle cell = new Rectangle(lefts[i], y, widths[i], RowHeight);
                    if (i == 0)
                    {
                        int x = cell.X + rows[r].Value * Indent;
                        if (node.Nodes.Count > 0)
                        {
                            Rectangle button = new Rectangle(x + 3, y + (RowHeight - 9) / 2, 8, 8);
                            g.FillRectangle(SystemBrushes.Window, button);
                            g.DrawRectangle(SystemPens.ControlDark, button);
                            g.DrawLine(SystemPens.ControlText, button.X + 2, button.Y + 4, button.X + 6, button.Y + 4);
                            if (!node.Expanded)
                            {
                                g.DrawLine(SystemPens.ControlText, button.X + 4, button.Y + 2, button.X + 4, button.Y + 6);
                            }
                        }
                        x += Indent;
                        if (StateImageList != null)
                        {
                            GetStateImageEventArgs args = new GetStateImageEventArgs(node);
                            if (GetStateImage != null)
                            {
                                GetStateImage(this, args);
                            }
                            if (args.NodeImageIndex >= 0 && args.NodeImageIndex < StateImageList.Images.Count)
                            {
                                g.DrawImage(StateImageList.Images[args.NodeImageIndex], x, y + (RowHeight - StateImageList.ImageSize.Height) / 2);
                            }
                            x += StateImageWidth();
                        }
                        cell = new Rectangle(x, y, cell.Right - x, RowHeight);
                    }
                    AppearanceObject appearance = new AppearanceObject();
                    appearance.Font = Font;
                    if (CustomDrawNodeCell != null)
                    {
                        CustomDrawNodeCell(this, new CustomDrawNodeCellEventArgs(node, appearance));
                    }
                    object value = node.GetValue(Columns.IndexOf(columns[i]));
                    TextRenderer.DrawText(g, value == null ? "" : value.ToString(), appearance.Font, cell, fore_color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                }
            }
        }

        // A left press focuses and selects the node under it, and a press on its button opens
        // or closes it.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeListHitInfo hit_info = CalcHitInfo(e.Location);
                if (hit_info.Node != null)
                {
                    if (hit_info.HitInfoType == HitInfoType.Button)
                    {
                        hit_info.Node.Expanded = !hit_info.Node.Expanded;
                    }
                    FocusedNode = hit_info.Node;
                    Selection.Clear();
                    Selection.Add(hit_info.Node);
                    drag_node = hit_info.Node;
                    drag_start = e.Location;
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (drag_node != null && e.Button == MouseButtons.Left && OptionsBehavior.DragNodes
                && (Math.Abs(e.X - drag_start.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - drag_start.Y) > SystemInformation.DragSize.Height))
            {
                TreeListNode node = drag_node;
                drag_node = null;
                AllowDrop = true;
                DoDragDrop(node, DragDropEffects.Move);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            drag_node = null;
            base.OnMouseUp(e);
        }

        // A dragged node may be dropped here.
        protected override void OnDragOver(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeListNode)))
            {
                e.Effect = DragDropEffects.Move;
            }
            base.OnDragOver(e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly TreeList tree_list;
        private object[] values;
        private bool expanded;

        internal TreeListNode(TreeList treeList, object[] values, object tag)
        {
            tree_list = treeList;
            this.values = values;
            Tag = tag;
            Nodes = new List<TreeListNode>();
        }

        public object Tag { get; set; }

        /// <summary>
        /// The child nodes.
        /// </summary>
        public List<TreeListNode> Nodes { get; private set; }

        /// <summary>
        /// Whether the child nodes are shown.
        /// </summary>
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                expanded = value;
                tree_list.Changed();
            }
        }

        /// <summary>
        /// Sets the value shown in the column of the given index in TreeList.Columns.
        /// </summary>
        public void SetValue(int columnIndex, object value)
        {
            if (columnIndex >= values.Length)
            {
                Array.Resize(ref values, columnIndex + 1);
            }
            values[columnIndex] = value;
            tree_list.Invalidate();
        }

        internal object GetValue(int columnIndex)
        {
            return columnIndex >= 0 && columnIndex < values.Length ? values[columnIndex] : null;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        /// <summary>
        /// AllowEdit is stored but never read here, since cells are never edited in this stub.
        /// </summary>
        public bool AllowEdit { get; set; }
    }

    public class TreeListColumn
    {
        public TreeListColumn()
        {
            OptionsColumn = new TreeListOptionsColumn();
            Width = 75;
        }

        public string Caption { get; set; }

        public string FieldName { get; set; }

        public string Name { get; set; }

        public TreeListOptionsColumn OptionsColumn { get; private set; }

        public bool Visible { get; set; }

        /// <summary>
        /// The column's place among the shown columns, from the left.
        /// </summary>
        public int VisibleIndex { get; set; }

        public int Width { get; set; }

        public RepositoryItem ColumnEdit { get; set; }
    }
}
