/*
 * Toolbar control with two setups. In the initial setup, mode buttons pass a toolbar state to the
 * main form's shape manager and keep one mode checked, while the zoom, undo/redo and export
 * buttons forward to the main form. setVectShape clears that strip and fills it with buttons that
 * call a vectShapes object directly. It also mirrors that object's selection into a property grid
 * and keeps its undo/redo buttons matched to its history. SetParent must run before any initial
 * button is used, since those handlers go through main_form.
 */
using System;
using System.Windows.Forms;
using VELVEMEX.ShapeFramework;

namespace VELVEMEX
{
    /// <summary>
    /// 工具栏：鼠标操作方式（选择、平移、绘制、测量、井网），缩放，撤销/重做，保存图片、入库、生成GIF。
    /// </summary>
    public class ToolContainer : UserControl
    {
        /// <summary>
        /// Null until SetParent; every initial-button handler and both public Update methods
        /// dereference it.
        /// </summary>
        private MainForm main_form = null;
        /// <summary>
        /// Set by setVectShape; the vect buttons and the combo handlers rely on it.
        /// </summary>
        private vectShapes vect_shape = null;
        private PropertyGrid property_grid = null;
        private ToolStripButton buttonVectUndo;
        private ToolStripButton buttonVectRedo;
        private ToolStripButton buttonFilled;
        /// <summary>
        /// Well locator whose items are refilled from the well data on each drop-down.
        /// </summary>
        private ToolStripComboBox comboWell;

        private ToolStrip toolStrip1;
        private ToolStripButton buttonSelect;
        private ToolStripButton buttonDragView;
        private ToolStripButton buttonCreateLines;
        private ToolStripButton buttonCreatePolygon;
        private ToolStripButton buttonMeasureLength;
        private ToolStripButton buttonMeasureArea;
        private ToolStripButton buttonCreateWellNet;
        private ToolStripButton buttonZoomIn;
        private ToolStripButton buttonZoomOut;
        private ToolStripButton buttonUndo;
        private ToolStripButton buttonRedo;
        private ToolStripButton buttonSavePicture;
        private ToolStripButton buttonSaveToDataBase;
        private ToolStripButton buttonSaveToGif;

        public ToolContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the owner, then syncs the well-net button and the undo/redo buttons with the
        /// current shape manager.
        /// </summary>
        public void SetParent(MainForm main_form)
        {
            this.main_form = main_form;
            UpdateButtonVisible();
            UpdateUndoRedoButtons();
        }

        /// <summary>
        /// vectShapes 的工具栏：绘图方式，撤销/重做，组合，复制、删除、层次，文件，打印，图片、入库、测量、定位，画笔和填充；
        /// 选中的图形显示在属性表里
        /// </summary>
        public void setVectShape(vectShapes vect_shape, PropertyGrid property_grid)
        {
            this.vect_shape = vect_shape;
            this.property_grid = property_grid;
            // Selection events feed the property grid and refresh the undo/redo state.
            vect_shape.objectSelected += new ObjectSelected(vect_shape_objectSelected);

            // Each history-changing action calls UpdateVectUndoRedoButtons afterwards so the
            // buttons track vect_shape's undo and redo availability.
            this.buttonVectUndo = CreateButton("buttonVectUndo", "撤销", false, delegate { vect_shape.Undo(); UpdateVectUndoRedoButtons(); });
            this.buttonVectRedo = CreateButton("buttonVectRedo", "重做", false, delegate { vect_shape.Redo(); UpdateVectUndoRedoButtons(); });
            // CheckOnClick toggles Checked before Click fires, so the handler passes the new fill
            // state.
            this.buttonFilled = CreateButton("buttonFilled", "填充", true, delegate { vect_shape.setFilled(buttonFilled.Checked); });
            this.comboWell = new ToolStripComboBox();
            this.comboWell.Name = "comboWell";
            this.comboWell.ToolTipText = "定位井号";
            this.comboWell.DropDown += new EventHandler(this.comboWell_DropDown);
            this.comboWell.SelectedIndexChanged += new EventHandler(this.comboWell_SelectedIndexChanged);
            // Pen-width menu built locally; each item's handler reads the item's own text.
            ToolStripDropDownButton buttonPenWidth = new ToolStripDropDownButton("线宽");
            buttonPenWidth.Name = "buttonPenWidth";
            foreach (string width in new string[] { "1", "2", "4" })
            {
                // The item text is the width, e.g. choosing "4" sets a pen width of 4.
                buttonPenWidth.DropDownItems.Add(width, null, delegate (object sender, EventArgs e) { vect_shape.setPenWidth(float.Parse(((ToolStripItem)sender).Text)); });
            }
            // Both start disabled until an action or a selection refreshes them.
            this.buttonVectUndo.Enabled = false;
            this.buttonVectRedo.Enabled = false;

            // Removes the initial buttons from view; their fields still exist, so
            // UpdateButtonVisible and UpdateUndoRedoButtons still set them.
            this.toolStrip1.Items.Clear();
            // Flow layout wraps the long button list onto several rows.
            this.toolStrip1.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            CreateButton("buttonVectSelect", "选择", false, delegate { vect_shape.setStatus(OptionStates.OS_Select, ControlStates.psSelectShape); }),
            CreateButton("buttonRect", "矩形", false, delegate { vect_shape.setStatus(OptionStates.OS_New, ControlStates.psDrawRectangle); }),
            CreateButton("buttonRRect", "圆角矩形", false, delegate { vect_shape.setStatus(OptionStates.OS_New, ControlStates.psDrawRRectangle); }),
            CreateButton("buttonEllipse", "椭圆", false, delegate { vect_shape.setStatus(OptionStates.OS_New, ControlStates.psDrawEllipse); }),
            CreateButton("buttonArc", "圆弧", false, delegate { vect_shape.setStatus(OptionStates.OS_New, ControlStates.psDrawArc); }),
            CreateButton("buttonLine", "直线", false, delegate { vect_shape.setStatus(OptionStates.OS_New, ControlStates.psDrawLine); }),
            CreateButton("buttonPolygon", "多边形", false, delegate { vect_shape.setStatus(OptionStates.OS_New, ControlStates.psDrawPolygon); }),
            CreateButton("buttonTextBox", "文本框", false, delegate { vect_shape.setStatus(OptionStates.OS_New, ControlStates.psDrawText); }),
            CreateButton("buttonImage", "图片", false, delegate { vect_shape.setStatus(OptionStates.OS_New, ControlStates.psDrawImage); }),
            new ToolStripSeparator(),
            this.buttonVectUndo,
            this.buttonVectRedo,
            new ToolStripSeparator(),
            CreateButton("buttonGroup", "组合", false, delegate { vect_shape.groupSelected(); }),
            CreateButton("buttonDeGroup", "取消组合", false, delegate { vect_shape.deGroupSelected(); }),
            CreateButton("buttonCopy", "复制", false, delegate { vect_shape.cpSelected(); UpdateVectUndoRedoButtons(); }),
            CreateButton("buttonDelete", "删除", false, delegate { vect_shape.rmSelected(); UpdateVectUndoRedoButtons(); }),
            CreateButton("buttonToFront", "置于顶层", false, delegate { vect_shape.primoPiano(); UpdateVectUndoRedoButtons(); }),
            CreateButton("buttonToBack", "置于底层", false, delegate { vect_shape.secondoPiano(); UpdateVectUndoRedoButtons(); }),
            new ToolStripSeparator(),
            CreateButton("buttonLoad", "打开", false, delegate { vect_shape.Loader(); }),
            CreateButton("buttonSave", "保存", false, delegate { vect_shape.Saver(); }),
            CreateButton("buttonSaveSelected", "保存选中", false, delegate { vect_shape.SaveSelected(); }),
            CreateButton("buttonLoadObj", "导入选中", false, delegate { vect_shape.LoadObj(); }),
            new ToolStripSeparator(),
            CreateButton("buttonPrint", "打印", false, delegate { vect_shape.Stampa(); }),
            CreateButton("buttonPreview", "打印预览", false, delegate { vect_shape.anteprimaStampa(1.0f); }),
            new ToolStripSeparator(),
            CreateButton("buttonVectSavePicture", "保存图片", false, delegate { vect_shape.SavePictureToFile(); }),
            CreateButton("buttonVectSaveToDataBase", "保存数据", false, delegate { vect_shape.SaveDataToDataBase(); }),
            CreateButton("buttonVectMeasureLength", "线段测量", false, delegate { vect_shape.ToolMenuItemMeasureLength(); }),
            CreateButton("buttonVectMeasureArea", "面积测量", false, delegate { vect_shape.ToolMenuMeasureArea(); }),
            this.comboWell,
            new ToolStripSeparator(),
            CreateButton("buttonPenColor", "线条颜色", false, this.buttonPenColor_Click),
            CreateButton("buttonFillColor", "填充颜色", false, this.buttonFillColor_Click),
            this.buttonFilled,
            buttonPenWidth});
        }

        private void vect_shape_objectSelected(object sender, PropertyEventArgs e)
        {
            property_grid.SelectedObjects = e.ele;
            UpdateVectUndoRedoButtons();
        }

        private void UpdateVectUndoRedoButtons()
        {
            // Both buttons mirror vect_shape's own undo and redo availability.
            buttonVectUndo.Enabled = vect_shape.UndoEnabled();
            buttonVectRedo.Enabled = vect_shape.RedoEnabled();
        }

        private void comboWell_DropDown(object sender, EventArgs e)
        {
            // The list is rebuilt from the well keys each time it opens, so wells added later
            // appear.
            comboWell.Items.Clear();
            foreach (string well_id in vect_shape.OwnerShapeManager.WellsDataArray.Keys)
            {
                comboWell.Items.Add(well_id);
            }
        }

        private void comboWell_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the case where nothing is selected, as after the list is cleared.
            if (comboWell.SelectedItem != null)
            {
                vect_shape.MoveCurrentWellToCenter(comboWell.SelectedItem.ToString());
            }
        }

        private void buttonPenColor_Click(object sender, EventArgs e)
        {
            // The dialog opens without an owner and at its default colour; only OK applies the
            // chosen colour.
            ColorDialog colorDialog = new ColorDialog();
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                vect_shape.setPenColor(colorDialog.Color);
            }
        }

        private void buttonFillColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                vect_shape.setFillColor(colorDialog.Color);
            }
        }

        /// <summary>
        /// 井网只能画在井网图层里：活动图层是井网图层时才显示“井网”按钮
        /// </summary>
        public void UpdateButtonVisible()
        {
            // Hidden for any other active layer type, including when no layer is active.
            buttonCreateWellNet.Visible = main_form.manager.ShapeManager.ActiveShapeLayer is ShapeLayerWellNet;
        }

        public void UpdateUndoRedoButtons()
        {
            // Reads the shape manager's undo history on each call; nothing here subscribes to
            // history changes.
            buttonUndo.Enabled = main_form.manager.ShapeManager.UndoManager.CanUndo();
            buttonRedo.Enabled = main_form.manager.ShapeManager.UndoManager.CanRedo();
        }

        private void SetToolbarState(ToolStripButton button, ToolbarState state)
        {
            main_form.manager.ShapeManager.SetToolbarState(state);
            // Clicking an already checked mode button unchecks it through CheckOnClick, but this
            // loop checks it again, so exactly the clicked mode button stays checked. Buttons
            // without CheckOnClick, such as zoom and undo, are left alone.
            foreach (ToolStripItem item in toolStrip1.Items)
            {
                ToolStripButton state_button = item as ToolStripButton;
                if (state_button != null && state_button.CheckOnClick)
                {
                    state_button.Checked = (state_button == button);
                }
            }
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            // Each mode handler passes its own button so SetToolbarState can check it.
            SetToolbarState(buttonSelect, ToolbarState.eSelect);
        }

        private void buttonDragView_Click(object sender, EventArgs e)
        {
            SetToolbarState(buttonDragView, ToolbarState.eDragView);
        }

        private void buttonCreateLines_Click(object sender, EventArgs e)
        {
            SetToolbarState(buttonCreateLines, ToolbarState.eCreateLines);
        }

        private void buttonCreatePolygon_Click(object sender, EventArgs e)
        {
            SetToolbarState(buttonCreatePolygon, ToolbarState.eCreatePolygon);
        }

        private void buttonMeasureLength_Click(object sender, EventArgs e)
        {
            SetToolbarState(buttonMeasureLength, ToolbarState.eCreateMeasureLength);
        }

        private void buttonMeasureArea_Click(object sender, EventArgs e)
        {
            SetToolbarState(buttonMeasureArea, ToolbarState.eCreateMeasureArea);
        }

        /// <summary>
        /// The button is visible only while UpdateButtonVisible last found a well-net layer active.
        /// </summary>
        private void buttonCreateWellNet_Click(object sender, EventArgs e)
        {
            SetToolbarState(buttonCreateWellNet, ToolbarState.eCreateWellNet);
        }

        private void buttonZoomIn_Click(object sender, EventArgs e)
        {
            main_form.ZoomIn();
        }

        private void buttonZoomOut_Click(object sender, EventArgs e)
        {
            main_form.ZoomOut();
        }

        private void buttonUndo_Click(object sender, EventArgs e)
        {
            main_form.manager.ShapeManager.UndoManager.Undo();
            // Invalidating the canvas redraws it after the undo; the undo and redo buttons keep
            // their state until UpdateUndoRedoButtons runs.
            main_form.manager.ShapeManager.Canvas.Invalidate();
        }

        private void buttonRedo_Click(object sender, EventArgs e)
        {
            main_form.manager.ShapeManager.UndoManager.Redo();
            main_form.manager.ShapeManager.Canvas.Invalidate();
        }

        private void buttonSavePicture_Click(object sender, EventArgs e)
        {
            main_form.SavePictureToFile();
        }

        private void buttonSaveToDataBase_Click(object sender, EventArgs e)
        {
            main_form.SaveToDataBase();
        }

        private void buttonSaveToGif_Click(object sender, EventArgs e)
        {
            main_form.SaveToGif();
        }

        /// <summary>
        /// Text-only button; check_on_click marks it as a mode button that SetToolbarState keeps
        /// mutually exclusive.
        /// </summary>
        private ToolStripButton CreateButton(string name, string text, bool check_on_click, EventHandler click)
        {
            ToolStripButton button = new ToolStripButton();
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.Name = name;
            button.Text = text;
            button.CheckOnClick = check_on_click;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Builds the initial toolbar: the seven mode buttons use CheckOnClick, the zoom, undo/redo
        /// and export buttons do not, and Select starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.buttonSelect = CreateButton("buttonSelect", "选择", true, this.buttonSelect_Click);
            this.buttonDragView = CreateButton("buttonDragView", "平移", true, this.buttonDragView_Click);
            this.buttonCreateLines = CreateButton("buttonCreateLines", "折线", true, this.buttonCreateLines_Click);
            this.buttonCreatePolygon = CreateButton("buttonCreatePolygon", "多边形", true, this.buttonCreatePolygon_Click);
            this.buttonMeasureLength = CreateButton("buttonMeasureLength", "测量长度", true, this.buttonMeasureLength_Click);
            this.buttonMeasureArea = CreateButton("buttonMeasureArea", "测量面积", true, this.buttonMeasureArea_Click);
            this.buttonCreateWellNet = CreateButton("buttonCreateWellNet", "井网", true, this.buttonCreateWellNet_Click);
            this.buttonZoomIn = CreateButton("buttonZoomIn", "放大", false, this.buttonZoomIn_Click);
            this.buttonZoomOut = CreateButton("buttonZoomOut", "缩小", false, this.buttonZoomOut_Click);
            this.buttonUndo = CreateButton("buttonUndo", "撤销", false, this.buttonUndo_Click);
            this.buttonRedo = CreateButton("buttonRedo", "重做", false, this.buttonRedo_Click);
            this.buttonSavePicture = CreateButton("buttonSavePicture", "保存图片", false, this.buttonSavePicture_Click);
            this.buttonSaveToDataBase = CreateButton("buttonSaveToDataBase", "保存数据", false, this.buttonSaveToDataBase_Click);
            this.buttonSaveToGif = CreateButton("buttonSaveToGif", "生成GIF", false, this.buttonSaveToGif_Click);
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.Fill;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.buttonSelect,
            this.buttonDragView,
            this.buttonCreateLines,
            this.buttonCreatePolygon,
            this.buttonMeasureLength,
            this.buttonMeasureArea,
            this.buttonCreateWellNet,
            new ToolStripSeparator(),
            this.buttonZoomIn,
            this.buttonZoomOut,
            new ToolStripSeparator(),
            this.buttonUndo,
            this.buttonRedo,
            new ToolStripSeparator(),
            this.buttonSavePicture,
            this.buttonSaveToDataBase,
            this.buttonSaveToGif});
            this.toolStrip1.Name = "toolStrip1";
            this.buttonSelect.Checked = true;
            // 
            // ToolContainer
            // 
            this.Controls.Add(this.toolStrip1);
            this.Name = "ToolContainer";
            this.Size = new System.Drawing.Size(917, 54);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
