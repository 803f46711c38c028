/*
 * Shows the shape manager's layers and their shapes as a two-level tree. Each node's Tag holds its
 * ShapeLayer or Shape, and every handler reads the Tag to decide what it acts on. UpdateData only
 * sets a flag and invalidates, and the rebuild runs in the next OnPaint, so several calls before
 * one paint cost a single rebuild. Initialize must be called first, or UpdateNodes does nothing. A
 * right-button MouseUp records the clicked node before showing the context menu, and the menu's
 * Opened and Click handlers all read that stored node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;

namespace VELVEMEX.ShapeFramework
{
	public class TreeListShapeLayer : DevExpress.XtraEditors.XtraUserControl
	{
        #region 自定义变量
        /// <summary>
        /// Source of layers and shapes; it stays null until Initialize is called.
        /// </summary>
        public ShapeManager shape_manager;
        /// <summary>
        /// Set by UpdateData and cleared by OnPaint after the tree is rebuilt.
        /// </summary>
        private bool update;
        /// <summary>
        /// Node under the last right-click, or null when the click hit empty space; the
        /// context-menu handlers act on it.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode mouse_up_node;
        /// <summary>
        /// Updated only when the pointer is over a node, so it keeps the last node hovered after
        /// the pointer leaves the nodes.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode mouse_move_node;
        #endregion	

		#region 设计器变量
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

        private DragTreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        /// <summary>
        /// The Opened handler shows and hides items by their index, so reordering the items in
        /// InitializeComponent changes which commands appear for layers and shapes.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem createShapeLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameShapeLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendTopShapeLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendBottomShapeLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertyShapeLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertyShapeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activeShapeLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteShapeLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem datasourceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem locateToolStripMenuItem;
		#endregion

		#region 界面代码
		public TreeListShapeLayer()
		{
			InitializeComponent();
		}

        public void Initialize(ShapeManager shape_manager)
        {
            this.shape_manager = shape_manager;
        }

        public void UpdateData()
        {
            this.update = true;
            base.Invalidate();
        }

        /// <summary>
        /// Discards every node and rebuilds the tree from the manager, so expansion state and nodes
        /// added by hand are lost. Layers become root nodes in manager order, and each layer's
        /// shapes become its children in layer order.
        /// </summary>
        public void UpdateNodes()
        {
            if (this.shape_manager != null)
            {
                this.treeList1.ClearNodes();
                this.treeList1.BeginUnboundLoad();
                for (int i = 0; i < this.shape_manager.Count; i++)
                {
                    ShapeLayer shape_layer = this.shape_manager[i] as ShapeLayer;
                    // Passing null as the parent makes a root node; the layer itself goes into Tag
                    // so later handlers can recover it.
                    DevExpress.XtraTreeList.Nodes.TreeListNode node = this.treeList1.AppendNode(new object[] { shape_layer.Caption }, null, shape_layer);
                    node.Expanded = true;
                    for (int j = 0; j < shape_layer.Count; j++)
                    {
                        Shape shape = shape_layer[j];
                        this.treeList1.AppendNode(new object[] { shape.Caption }, node, shape);
                    }
                }
                this.treeList1.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Returns null both when nothing was right-clicked and when the clicked node holds a
        /// Shape, because the "as" cast fails.
        /// </summary>
        private ShapeLayer GetCurShapeLayer()
        {
            if (this.mouse_up_node != null)
            {
                ShapeLayer layer = this.mouse_up_node.Tag as ShapeLayer;
                
                return layer;
            }            
            return null;
        }

        private Shape GetCurShape()
        {
            if (this.mouse_up_node != null)
            {
                Shape shape = this.mouse_up_node.Tag as Shape;
                return shape;
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {            
            // The rebuild happens before base painting, so the frame drawn next already shows the
            // new nodes.
            if (this.update )
            {
                this.UpdateNodes();
                this.update = false;
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Only layer nodes are restyled; the font is set on every draw, so after the active layer
        /// changes the tree must be invalidated for the bold to move.
        /// </summary>
        private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            ShapeLayer shape_layer = e.Node.Tag as ShapeLayer;
            if (shape_layer != null)
            {
                if (shape_layer == this.shape_manager.ActiveShapeLayer)
                {
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                }
                else
                {
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Checks for a layer first and treats any other Tag as a Shape.
        /// </summary>
        private bool GetNodeVisible(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            ShapeLayer shape_layer = node.Tag as ShapeLayer;
            if (shape_layer != null)
            {
                return shape_layer.Visible;
            }
            Shape shape = node.Tag as Shape;
            return shape.Visible;
        }

        /// <summary>
        /// Redraws the manager's canvas after each change, so the drawing follows the checkbox-like
        /// state image right away.
        /// </summary>
        private void SetNodeVisible(DevExpress.XtraTreeList.Nodes.TreeListNode node, bool visible)
        {
            ShapeLayer shape_layer = node.Tag as ShapeLayer;
            
            if (shape_layer != null)
            {
                shape_layer.Visible = visible;
                shape_layer.ShapeManager.Canvas.Invalidate();
            }
            else
            {
                Shape shape = node.Tag as Shape;
                shape.Visible = visible;
                shape.ShapeLayer.ShapeManager.Canvas.Invalidate();
            }     
        }

        /// <summary>
        /// Covers only direct children; BeginUpdate and EndUpdate batch the node changes into one
        /// tree redraw.
        /// </summary>
        private void SetNodeChildrenVisible(DevExpress.XtraTreeList.Nodes.TreeListNode node, bool visible)
        {
            this.treeList1.BeginUpdate();

            for (int i = 0; i < node.Nodes.Count; i++)
            {
                this.SetNodeVisible(node.Nodes[i], visible);
            }

            this.treeList1.EndUpdate();
        }

        /// <summary>
        /// Reads Visible again after toggling, so children receive the new value. Example: a
        /// visible layer becomes hidden, and all its shapes are then hidden too.
        /// </summary>
        private void SwitchNodeVisible(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            ShapeLayer shape_layer = node.Tag as ShapeLayer;
            if (shape_layer != null)
            {
                SetNodeVisible(node, !shape_layer.Visible);
                this.SetNodeChildrenVisible(node, shape_layer.Visible);
            }
            else
            {
                Shape shape = node.Tag as Shape;

                SetNodeVisible(node, !shape.Visible);
                this.SetNodeChildrenVisible(node, shape.Visible);
            }
        }

        /// <summary>
        /// A left click on a node's state image toggles visibility. A click anywhere on a node
        /// makes it the only selected node.
        /// </summary>
        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeListHitInfo hitinfo = this.treeList1.CalcHitInfo(new Point(e.X, e.Y));
                if (hitinfo.Node != null)
                {
                    if (hitinfo.HitInfoType ==  HitInfoType.StateImage)
                    {
                        SwitchNodeVisible(hitinfo.Node);
                    }

                    treeList1.Selection.Clear();
                    treeList1.Selection.Add(hitinfo.Node);

                }
                
            }
        }

        private void treeList1_MouseMove(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hitinfo = this.treeList1.CalcHitInfo(new Point(e.X, e.Y));
            if (hitinfo.Node != null)
            {
                this.mouse_move_node = hitinfo.Node;
            }
        }

        private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            bool visible = this.GetNodeVisible(e.Node);
            if (!visible)
            {
                // Image 0 marks a hidden item and image 1 a visible one, indexing into imageList1.
                e.NodeImageIndex = 0;
            }
            else
            {
                e.NodeImageIndex = 1;
            }
        }

          /// <summary>
          /// Lets any node be dropped anywhere; the drop handler below decides whether anything
          /// happens.
          /// </summary>
          private bool treeList1_OnCanDragNode(object sender, DevExpress.XtraTreeList.Nodes.TreeListNode sourceNode, DevExpress.XtraTreeList.Nodes.TreeListNode destinationNode)
        {
            return true;
        }

        /// <summary>
        /// Only a layer dropped onto a different layer moves it. Shape nodes and self-drops change
        /// nothing, but the handler still returns true.
        /// </summary>
        private bool treeList1_OnDragNode(object sender, DevExpress.XtraTreeList.Nodes.TreeListNode sourceNode, DevExpress.XtraTreeList.Nodes.TreeListNode destinationNode)
        {
            
            ShapeLayer sourceShapeLayer = sourceNode.Tag as ShapeLayer;
            ShapeLayer destinationShapeLayer = destinationNode.Tag as ShapeLayer;
            if ((sourceShapeLayer != null) && (destinationShapeLayer != null)&&(sourceShapeLayer!= destinationShapeLayer))
            {
                               
                sourceShapeLayer.Move(destinationShapeLayer);
            }

            return true;
        }

        private void treeList1_DragOver(object sender, DragEventArgs e)
        {
        }

        private void treeList1_DragDrop(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// The stored node is cleared before the hit test, so a right-click on empty space leaves
        /// it null and the menu offers only layer creation.
        /// </summary>
        private void treeList1_MouseUp(object sender, MouseEventArgs e)
        {            
            if (e.Button == MouseButtons.Right)
            {
                this.mouse_up_node = null;
                TreeListHitInfo hitinfo = this.treeList1.CalcHitInfo(new Point(e.X, e.Y));
                if (hitinfo.Node != null)
                {
                    this.mouse_up_node = hitinfo.Node;
                    treeList1.Selection.Clear();
                    treeList1.Selection.Add(hitinfo.Node);
                }
                this.contextMenuStrip1.Show(this, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Hides every item and then reveals one group. Empty space shows only "create". A layer
        /// node shows items 0 to 7, from "active" through "layer property". A shape node shows
        /// items 8 to the end: locate, delete shape and shape property.
        /// </summary>
        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            int n;
            for (n = 0; n < this.contextMenuStrip1.Items.Count; n++)
            {
                this.contextMenuStrip1.Items[n].Visible = false;
            }
            
            if (this.mouse_up_node == null)
            {
                this.createShapeLayerToolStripMenuItem.Visible = true;
            }
            else
            {
                ShapeLayer shapelayer = this.mouse_up_node.Tag as ShapeLayer;
                if (shapelayer != null)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        this.contextMenuStrip1.Items[i].Visible = true;
                    }
                    
                }
                else
                {
                    for (int i = 8; i < this.contextMenuStrip1.Items.Count; i++)
                    {

                        this.contextMenuStrip1.Items[i].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// After changing the active layer, refreshes the tool buttons and invalidates the tree so
        /// the bold font moves to the new layer.
        /// </summary>
        private void activeShapeLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.shape_manager.ActiveShapeLayer = this.GetCurShapeLayer();
            this.shape_manager.Manager.MainForm.ToolContainer.UpdateButtonVisible();
            this.treeList1.Invalidate();
        }

        private void datasourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void createShapeLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The third constructor argument is null here, while the rename dialog receives the
            // layer.
            RenameForm form = new RenameForm("创建新图层", "新建图层", null);
            if (form.ShowDialog() == DialogResult.OK)
            {
                string name = form.NameText;
                // The new layer has no data layer. An Insert undo entry is recorded for it, and
                // the main form then refreshes this tree.
                ShapeLayer shape_layer = new ShapeLayer(this.shape_manager, name, (DataLayer)null);
                this.shape_manager.UndoManager.StoreChange(UndoChange.Operation.Insert, shape_layer);
                this.shape_manager.Manager.MainForm.UpdateShapeLayerTreeList();
            }
        }
        
        private void deleteShapeLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShapeLayer shape_layer = this.GetCurShapeLayer();
            // The layer is removed before its Delete undo entry is stored, and the tree is then
            // refreshed through the main form.
            shape_layer.DeleteSelf();
            this.shape_manager.UndoManager.StoreChange(UndoChange.Operation.Delete, shape_layer);
            this.shape_manager.Manager.MainForm.UpdateShapeLayerTreeList();

        }

        private void renameShapeLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShapeLayer shape_layer = this.GetCurShapeLayer();
            RenameForm form = new RenameForm("重命名图层", shape_layer.Name, shape_layer);
            if (form.ShowDialog() == DialogResult.OK)
            {
                shape_layer.Name = form.NameText;
                // Writes the new name into column 0 of the clicked node instead of rebuilding the
                // whole tree.
                this.mouse_up_node.SetValue(0, shape_layer.Name);
            }
        }

        private void sendTopShapeLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShapeLayer shape_layer = this.GetCurShapeLayer();
            shape_layer.SendToTop();
        }

        private void sendBottomShapeLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShapeLayer shape_layer = this.GetCurShapeLayer();
            shape_layer.SendToBottom();
        }

        private void propertyShapeLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the node's Tag, which is the right-clicked layer, to the main form's property
            // grid.
            this.shape_manager.Manager.MainForm.UpdatePropertyGrid(this.mouse_up_node.Tag);
        }
     
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Shape shape = this.GetCurShape();
            shape.DeleteSelf();
        }

        private void propertyShapeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the node's Tag, which is the right-clicked shape, to the main form's property
            // grid.
            this.shape_manager.Manager.MainForm.UpdatePropertyGrid(this.mouse_up_node.Tag);
        }

        private void locateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Asks the main form to find the shape by its Name.
            this.shape_manager.Manager.MainForm.FindWell(this.GetCurShape().Name);
        }

        private void TreeListShapeLayer_MouseUp(object sender, MouseEventArgs e)
        {
            
        }

		#endregion

		#region 代码

		#region 资源清理
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// The container owns the image list and the context menu created in
					// InitializeComponent.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region 设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeListShapeLayer));
            this.treeList1 = new VELVEMEX.ShapeFramework.DragTreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.activeShapeLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datasourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createShapeLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteShapeLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameShapeLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendTopShapeLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendBottomShapeLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertyShapeLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertyShapeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.AutoChangeParent = false;
            this.treeList1.OptionsBehavior.CloseEditorOnLostFocus = false;
            this.treeList1.OptionsBehavior.DragNodes = true;
            this.treeList1.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeList1.OptionsBehavior.ShowToolTips = false;
            this.treeList1.OptionsBehavior.SmartMouseHover = false;
            this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1});
            this.treeList1.Size = new System.Drawing.Size(315, 414);
            this.treeList1.StateImageList = this.imageList1;
            this.treeList1.TabIndex = 20;
            this.treeList1.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeList1_CustomDrawNodeCell);
            this.treeList1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeList1_DragDrop);
            this.treeList1.DragOver += new System.Windows.Forms.DragEventHandler(this.treeList1_DragOver);
            this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList1_GetStateImage);
            this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
            this.treeList1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseMove);
            this.treeList1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseUp);
            this.treeList1.OnCanDragNode += this.treeList1_OnCanDragNode;
            this.treeList1.OnDragNode += this.treeList1_OnDragNode;
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "图层管理";
            this.treeListColumn1.FieldName = "呵呵";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            this.repositoryItemButtonEdit1.ReadOnly = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.activeShapeLayerToolStripMenuItem,
            this.datasourceToolStripMenuItem,
            this.createShapeLayerToolStripMenuItem,
            this.deleteShapeLayerToolStripMenuItem,
            this.renameShapeLayerToolStripMenuItem,
            this.sendTopShapeLayerToolStripMenuItem,
            this.sendBottomShapeLayerToolStripMenuItem,
            this.propertyShapeLayerToolStripMenuItem,
            this.locateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.propertyShapeToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(143, 246);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            // 
            // activeShapeLayerToolStripMenuItem
            // 
            this.activeShapeLayerToolStripMenuItem.Name = "activeShapeLayerToolStripMenuItem";
            this.activeShapeLayerToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.activeShapeLayerToolStripMenuItem.Text = "设为活动图层";
            this.activeShapeLayerToolStripMenuItem.Click += new System.EventHandler(this.activeShapeLayerToolStripMenuItem_Click);
            // 
            // datasourceToolStripMenuItem
            // 
            this.datasourceToolStripMenuItem.Name = "datasourceToolStripMenuItem";
            this.datasourceToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.datasourceToolStripMenuItem.Text = "加载数据源";
            this.datasourceToolStripMenuItem.Click += new System.EventHandler(this.datasourceToolStripMenuItem_Click);
            // 
            // createShapeLayerToolStripMenuItem
            // 
            this.createShapeLayerToolStripMenuItem.Name = "createShapeLayerToolStripMenuItem";
            this.createShapeLayerToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.createShapeLayerToolStripMenuItem.Text = "创建新图层";
            this.createShapeLayerToolStripMenuItem.Click += new System.EventHandler(this.createShapeLayerToolStripMenuItem_Click);
            // 
            // deleteShapeLayerToolStripMenuItem
            // 
            this.deleteShapeLayerToolStripMenuItem.Name = "deleteShapeLayerToolStripMenuItem";
            this.deleteShapeLayerToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.deleteShapeLayerToolStripMenuItem.Text = "删除";
            this.deleteShapeLayerToolStripMenuItem.Click += new System.EventHandler(this.deleteShapeLayerToolStripMenuItem_Click);
            // 
            // renameShapeLayerToolStripMenuItem
            // 
            this.renameShapeLayerToolStripMenuItem.Name = "renameShapeLayerToolStripMenuItem";
            this.renameShapeLayerToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.renameShapeLayerToolStripMenuItem.Text = "重命名";
            this.renameShapeLayerToolStripMenuItem.Click += new System.EventHandler(this.renameShapeLayerToolStripMenuItem_Click);
            // 
            // sendTopShapeLayerToolStripMenuItem
            // 
            this.sendTopShapeLayerToolStripMenuItem.Name = "sendTopShapeLayerToolStripMenuItem";
            this.sendTopShapeLayerToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.sendTopShapeLayerToolStripMenuItem.Text = "置顶";
            this.sendTopShapeLayerToolStripMenuItem.Click += new System.EventHandler(this.sendTopShapeLayerToolStripMenuItem_Click);
            // 
            // sendBottomShapeLayerToolStripMenuItem
            // 
            this.sendBottomShapeLayerToolStripMenuItem.Name = "sendBottomShapeLayerToolStripMenuItem";
            this.sendBottomShapeLayerToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.sendBottomShapeLayerToolStripMenuItem.Text = "置底";
            this.sendBottomShapeLayerToolStripMenuItem.Click += new System.EventHandler(this.sendBottomShapeLayerToolStripMenuItem_Click);
            // 
            // propertyShapeLayerToolStripMenuItem
            // 
            this.propertyShapeLayerToolStripMenuItem.Name = "propertyShapeLayerToolStripMenuItem";
            this.propertyShapeLayerToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.propertyShapeLayerToolStripMenuItem.Text = "属性";
            this.propertyShapeLayerToolStripMenuItem.Click += new System.EventHandler(this.propertyShapeLayerToolStripMenuItem_Click);
            // 
            // locateToolStripMenuItem
            // 
            this.locateToolStripMenuItem.Name = "locateToolStripMenuItem";
            this.locateToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.locateToolStripMenuItem.Text = "定位";
            this.locateToolStripMenuItem.Click += new System.EventHandler(this.locateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.deleteToolStripMenuItem.Text = "删除";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // propertyShapeToolStripMenuItem
            // 
            this.propertyShapeToolStripMenuItem.Name = "propertyShapeToolStripMenuItem";
            this.propertyShapeToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.propertyShapeToolStripMenuItem.Text = "属性";
            this.propertyShapeToolStripMenuItem.Click += new System.EventHandler(this.propertyShapeToolStripMenuItem_Click);
            // 
            // TreeListShapeLayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList1);
            this.Name = "TreeListShapeLayer";
            this.Size = new System.Drawing.Size(315, 414);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TreeListShapeLayer_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
