/*
 * Tree list that lets its owner decide node drag and drop through two events. While dragging,
 * OnDragOver resolves the dragged node and the node under the cursor and shows no drop effect
 * unless both exist, differ and OnCanDragNode, if subscribed, agrees. On drop, OnDragNode receives
 * the same pair.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 可拖动节点的树：把一个节点拖到另一个节点上时，先问 OnCanDragNode 能否放下，放下时交给 OnDragNode 处理
    /// （例如移动图层），树本身不改变节点。
    /// </summary>
    public class DragTreeList : TreeList
    {
        public delegate bool DragNodeHandler(object sender, TreeListNode sourceNode, TreeListNode destinationNode);

        public event DragNodeHandler OnCanDragNode;
        public event DragNodeHandler OnDragNode;

        /// <summary>
        /// 拖动的节点和鼠标下的目标节点，目标为空或就是源节点时返回 false
        /// </summary>
        private bool GetDragNodes(DragEventArgs e, out TreeListNode source_node, out TreeListNode destination_node)
        {
            // Data that is not a tree node, such as dropped files, gives null and the drag is
            // refused.
            source_node = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            // Drag event coordinates are on screen, so they are converted to client coordinates
            // before the hit test.
            destination_node = CalcHitInfo(PointToClient(new Point(e.X, e.Y))).Node;
            return source_node != null && destination_node != null && source_node != destination_node;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            TreeListNode source_node;
            TreeListNode destination_node;
            if (!GetDragNodes(e, out source_node, out destination_node) ||
                (OnCanDragNode != null && !OnCanDragNode(this, source_node, destination_node)))
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            TreeListNode source_node;
            TreeListNode destination_node;
            if (GetDragNodes(e, out source_node, out destination_node) && OnDragNode != null)
            {
                // The handler's returned bool is not used here.
                OnDragNode(this, source_node, destination_node);
            }
        }
    }
}
