/*
 * Serves as the base layer type. Each layer owns a ShapeControl whose ShapeList holds its shapes
 * in order, plus the data table, well records and parameter set that subclasses build shapes from.
 * VerifyDataSource pulls these from the global shape manager and must run before a subclass reads
 * DataTable, WellsDataArray or AllParamsSet. Hit tests walk ShapeList from the end, the same end
 * SendToFront appends to, so the most recently added or brought-forward shape is found first.
 * Repaint, save and editing calls delegate to the ShapeControl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 图层基类
    /// </summary>
    [Serializable]
    public class ContainerBase
    {
        private int id;
        private DataTable _DataTable;
        /// <summary>
        /// Not serialized, so a deserialized layer has no Graphics until one is assigned.
        /// </summary>
        [NonSerialized]
        private Graphics _Graphics;
        private WellParamRecord _PubSetParams;
        private Dictionary<string, WellsDataRecord> _WellsDataArray;
        private ReadAndWriteParamsSet _AllParamsSet;

        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
            }
        }

        /// <summary>
        /// 图层类型，同时作为图层标题
        /// </summary>
        public string GraphicType
        {
            get
            {
                return _GraphicType;
            }
            set
            {
                // Setting the type also overwrites Caption, so a different title must be set after
                // the type.
                _GraphicType = value;
                _caption = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                _IsVisible = value;
            }
        }

        public bool IsCanEdit
        {
            get
            {
                return _IsCanEdit;
            }
            set
            {
                _IsCanEdit = value;
            }
        }

        public DataTable DataTable
        {
            get
            {
                return _DataTable;
            }
            set
            {
                _DataTable = value;
            }
        }

        public Graphics Graphics
        {
            get
            {
                return _Graphics;
            }
            set
            {
                _Graphics = value;
            }
        }

        public ShapeControl ShapeControl
        {
            get
            {
                return _ShapeControl;
            }
            set
            {
                _ShapeControl = value;
            }
        }

        public WellParamRecord PubSetParams
        {
            get
            {
                return _PubSetParams;
            }
            set
            {
                _PubSetParams = value;
            }
        }

        public Dictionary<string, WellsDataRecord> WellsDataArray
        {
            get
            {
                return _WellsDataArray;
            }
            set
            {
                _WellsDataArray = value;
            }
        }

        public ReadAndWriteParamsSet AllParamsSet
        {
            get
            {
                return _AllParamsSet;
            }
            set
            {
                _AllParamsSet = value;
            }
        }

        private string _caption = "新建图层";
        private string _GraphicType = "";
        private bool _IsVisible = true;
        private bool _IsCanEdit = true;
        /// <summary>
        /// Created with the layer, so ShapeControl is non-null unless replaced through its setter.
        /// </summary>
        private ShapeControl _ShapeControl = new ShapeControl();

        public ContainerBase()
        {
        }

        public ContainerBase(string GraphicsType)
        {
            GraphicType = GraphicsType;
        }

        /// <summary>
        /// 重绘图层上的所有Shape
        /// </summary>
        public virtual void Repaint()
        {
            _ShapeControl.RepaintAll();
        }

        /// <summary>
        /// 携带Graphics参数重绘图层上的所有Shape
        /// </summary>
        /// <param name="NewGraphics"></param>
        public virtual void Repaint(Graphics NewGraphics)
        {
            _ShapeControl.RepaintAll(NewGraphics);
        }

        /// <summary>
        /// 取消所有Shape的选中状态，返回点所选中的Shape
        /// </summary>
        /// <param name="P"></param>
        /// <returns></returns>
        public virtual ShapeBase IsSelectShape(PointF P)
        {
            // A converted copy of the point is used for contains, while IsSelectedShape gets the
            // original point.
            PointF PhysicsPoint = new PointF(P.X, P.Y);
            GlobleManager.shape_manager.Logic_to_Physics(ref PhysicsPoint);
            ShapeBase CurrentShape = null;
            // Every shape is deselected first, even when nothing is hit. The hit shape is returned
            // but not marked selected here.
            for (int i = _ShapeControl.ShapeList.Count - 1; i >= 0; i--)
            {
                CurrentShape = _ShapeControl.ShapeList[i];
                CurrentShape.IsSelected = false;
            }
            // Hidden shapes are skipped. The first visible match from the end of the list is
            // returned, or null if there is none.
            for (int i = _ShapeControl.ShapeList.Count - 1; i >= 0; i--)
            {
                CurrentShape = _ShapeControl.ShapeList[i];
                if (CurrentShape.IsVisible)
                {
                    if (CurrentShape.IsSelectedShape(P) || CurrentShape.contains(PhysicsPoint))
                    {
                        return CurrentShape;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike IsSelectShape, this check ignores IsVisible and leaves selection untouched.
        /// </summary>
        public virtual ShapeBase IsEnterShape(PointF P)
        {
            ShapeBase CurrentShape = null;
            for (int i = _ShapeControl.ShapeList.Count - 1; i >= 0; i--)
            {
                CurrentShape = _ShapeControl.ShapeList[i];
                if (CurrentShape.IsEnterShape(P))
                {
                    return CurrentShape;
                }
            }
            return null;
        }

        /// <summary>
        /// 取得鼠标所在的带有提示文字的Shape
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public ShapeBase IsShapeTextVisible(MouseEventArgs e)
        {
            for (int i = _ShapeControl.ShapeList.Count - 1; i >= 0; i--)
            {
                ShapeBase CurrentShape = _ShapeControl.ShapeList[i];
                // A null HintRemarks is not equal to "", so such a shape still reaches the
                // IsEnterShape test.
                if (CurrentShape.HintRemarks != "" && CurrentShape.IsEnterShape(new PointF(e.X, e.Y)))
                {
                    return CurrentShape;
                }
            }
            return null;
        }

        public virtual void SaveShapes()
        {
            // Each shape writes itself back through SaveShapeToTable, from the last to the first.
            for (int i = _ShapeControl.ShapeList.Count - 1; i >= 0; i--)
            {
                ShapeBase CurrentShape = _ShapeControl.ShapeList[i];
                CurrentShape.SaveShapeToTable();
            }
        }

        /// <summary>
        /// Does nothing in the base class; CakeShapeContainer overrides it to drag its shapes.
        /// </summary>
        public virtual void OnMouseMove(ContainerBase CB, float x_increment, float y_increment)
        {
        }

        public void AddShape(ShapeBase newShape)
        {
            // Appending puts the shape at the end, which the hit tests check first.
            _ShapeControl.ShapeList.Add(newShape);
        }

        public void InsertShape(int index, ShapeBase newShape)
        {
            _ShapeControl.ShapeList.Insert(index, newShape);
        }

        public virtual void DeleteShape(ShapeBase newShape)
        {
            // If a shape is listed twice, Remove takes out only the first occurrence.
            if (_ShapeControl.ShapeList.Contains(newShape))
            {
                _ShapeControl.ShapeList.Remove(newShape);
            }
        }

        public virtual void Clear()
        {
            _ShapeControl.ShapeList.Clear();
        }

        /// <summary>
        /// 取得图层的数据源，数据表和画布都存在时返回真
        /// </summary>
        /// <param name="vGraphicType"></param>
        /// <returns></returns>
        public virtual bool VerifyDataSource(string vGraphicType)
        {
            // Writes the backing field directly, so Caption is not updated here.
            _GraphicType = vGraphicType;
            ShapeManager Manager = GlobleManager.shape_manager;
            // With no manager, nothing is loaded and the layer's data fields keep their previous
            // values.
            if (Manager == null)
            {
                return false;
            }
            _DataTable = GlobleManager.Data_Manage.GetDataTableByName(_GraphicType);
            _WellsDataArray = GlobleManager.shape_manager.WellsDataArray;
            Canvas CurrentCanvas = GlobleManager.shape_manager.canvas;
            _AllParamsSet = GlobleManager.shape_manager.AllParamsSet;
            // Returns true only when a table of this name was found and the manager has a canvas.
            // WellsDataArray and AllParamsSet are assigned even when false is returned.
            return _DataTable != null && CurrentCanvas != null;
        }

        /// <summary>
        /// 置于顶层
        /// </summary>
        /// <param name="SelectedShape"></param>
        public void SendToFront(ShapeBase SelectedShape)
        {
            if (_ShapeControl.ShapeList.Contains(SelectedShape))
            {
                // Moving the shape to the end makes it the first one found by hit tests;
                // SendToBottom's move to index 0 makes it the last.
                _ShapeControl.ShapeList.Remove(SelectedShape);
                _ShapeControl.ShapeList.Add(SelectedShape);
            }
        }

        /// <summary>
        /// 置于底层
        /// </summary>
        /// <param name="SelectedShape"></param>
        public void SendToBottom(ShapeBase SelectedShape)
        {
            if (_ShapeControl.ShapeList.Contains(SelectedShape))
            {
                _ShapeControl.ShapeList.Remove(SelectedShape);
                _ShapeControl.ShapeList.Insert(0, SelectedShape);
            }
        }

        public virtual void Rotate(float angle)
        {
        }
    }
}
