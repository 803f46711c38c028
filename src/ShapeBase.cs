/*
 * Holds the shared state and default behaviour of a drawable shape. This state includes the
 * physical corner coordinates X, Y, X1 and Y1, a control point, and appearance and gradient
 * settings. It also holds selection and visibility flags and a rectangle used for hit testing and
 * selection handles. Canvas, Graphics and the parent control are read through
 * GlobleManager.shape_manager, so painting, invalidation and coordinate conversion depend on that
 * manager. While the manager reports a pressed button, mouse moves translate the shape by the
 * offset from the last mouse-down point. The Rectangle setter gathers a dirty area, which
 * Invalidate hands to the parent control and Repaint clears. The nested UndoBuffer is a bounded,
 * doubly linked history with a cursor for undo and redo.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DevExpress.Utils;
namespace VELVEMEX
{
    /// <summary>
    /// Base class for shapes: most drawing, grouping, editing and persistence members are virtual
    /// and do little or nothing here, so subclasses supply the real behaviour.
    /// </summary>
    [Serializable]
    public class ShapeBase
    {
        #region Serialize/Deserialize Entry
        /// <summary>
        /// Backing value for PenWidth; copyStdProp writes it directly on the target, so a subclass
        /// override of the PenWidth setter is not run when copying.
        /// </summary>
        private       float        _penWidth = 1F;
        /// <summary>
        /// Key prefixes for SaveToStream and LoadFromStream; the order number is appended, so order
        /// number 3 gives the keys "Color3" and "PenWidth3".
        /// </summary>
        private const string entryColor = "Color";
        private const string entryPenWidth = "PenWidth";
        #endregion
        /// <summary>
        /// Side length of the red square in DrawSelectedPoint and the left offset of the top-left
        /// handle in PaintSelectBorder.
        /// </summary>
        public const float MinRectWidth = 6;
        /// <summary>
        /// id univoco dello shape
        /// </summary>
        private int id;
        /// <summary>
        /// Starts as the object's hash code in the constructor and is reset the same way by
        /// LoadFromStream, so a loaded shape does not keep a saved id.
        /// </summary>
        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private ShapeTypes _Shape_type;
        private string _GraphicsType;
        /// <summary>
        /// 名称
        /// </summary>
        private string _shapename = "";
        public string ShapeName
        {
            get
            {
                return _shapename;
            }
            set
            {
                _shapename = value;
            }
        }
        /// <summary>
        /// 父层级名称
        /// </summary>
        private string _ParentShapename = "";
        public string ParentShapename
        {
            get
            {
                return _ParentShapename;
            }
            set
            {
                _ParentShapename = value;
            }
        }
        public ShapeTypes ShapeType
        {
            get { return _Shape_type; }
            set { _Shape_type = value; }
        }
        public string GraphicsType
        {
            get { return _GraphicsType; }
            set { _GraphicsType = value; }
        }
        /// <summary>
        /// Set to true by OnMouseDown and to false by OnMouseUp; nothing else in this class changes
        /// it.
        /// </summary>
        private bool _IsDown;
        public bool IsDown
        {
            get { return _IsDown; }
            set { _IsDown = value; ;}
        }

        private bool _isEditStates;
        public bool isEditStates
        {
            get { return _isEditStates; }
            set { _isEditStates = value; }
        }

        private bool _isCreating;
        public bool isCreating
        {
            get { return _isCreating; }
            set { _isCreating = value; }
        }
        /// <summary>
        /// 文本的字体，大小
        /// </summary>
        private Font _font = new Font("宋体", 8, FontStyle.Regular);
        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }
        /// <summary>
        /// 文本的颜色
        /// </summary>
        private Color _brushColor = Color.Yellow;
        public Color BrushColor
        {
            get { return _brushColor; }
            set { _brushColor = value; }
        }
        /// <summary>
        /// 文本的颜色
        /// </summary>
        private Color _fontColor = Color.Black;
        public Color FontColor
        {
            get { return _fontColor; }
            set { _fontColor = value; }
        }

        private PointF _controlpoint;
        public PointF ControlPoint
        {
            get { return _controlpoint; }
            set { _controlpoint = value; } 
        }

        private PointF _Offset;
        public PointF Offset
        {
            get { return _Offset; }
            set { _Offset = value; }
        }
        
        /// <summary>
        /// Dirty area waiting to be repainted: Empty at first, grown by every Rectangle assignment,
        /// passed to the parent by Invalidate() and emptied again by Repaint.
        /// </summary>
        private RectangleF _rectangle_invalidate = RectangleF.Empty;
        protected RectangleF _rectangle = new RectangleF();
        /// <summary>
        /// The setter unions the old and the new bounds, each inflated by 10 on every side, into
        /// the dirty area. Example: with the dirty area empty, old (0,0,20,20) and new (30,0,20,20)
        /// give (-10,-10,40,40) and (20,-10,40,40). Their union is (-10,-10,70,40), which covers
        /// both where the shape was and where it is now.
        /// </summary>
        public virtual RectangleF Rectangle
        {
            get { return _rectangle; }
            set
            {
                // RectangleF is a struct, so inflating this copy leaves _rectangle unchanged; the
                // old bounds must be captured before _rectangle is overwritten.
                RectangleF inv = _rectangle;
                inv.Inflate (10, 10);
                if (_rectangle_invalidate.IsEmpty)
                    this._rectangle_invalidate = inv;
                else
                    this._rectangle_invalidate = RectangleF.Union (this._rectangle_invalidate, inv);
                _rectangle = value;
                inv = this._rectangle;
                inv.Inflate (10, 10);
                this._rectangle_invalidate = RectangleF.Union (this._rectangle_invalidate, inv);
            }
        }
        /// <summary>
        /// Source bounds that GenerateSelectBorderRectangle copies into Rectangle on every Repaint.
        /// </summary>
        private RectangleF _rectangle_source = new RectangleF();
        public RectangleF RectangleSource
        {
            get { return _rectangle_source; }
            set { _rectangle_source = value; }
        }
        #region 主类对象
        /// <summary>
        /// Reads and writes the canvas held by GlobleManager.shape_manager, not a field of this
        /// shape, so every shape reaching that manager sees the same canvas.
        /// </summary>
        public Canvas Canvas
        {
            get
            {
                return GlobleManager.shape_manager.canvas;
            }
            set
            {
                GlobleManager.shape_manager.canvas = value;
            }
        }
        /// <summary>
        /// Also stored on the shared canvas: Repaint assigns it, so later drawing by any shape uses
        /// the Graphics last passed to a Repaint.
        /// </summary>
        public Graphics Graphic
        {
            get
            {
                return GlobleManager.shape_manager.canvas.graphics;
            }
            set
            {
                GlobleManager.shape_manager.canvas.graphics = value;
            }
        }
        /// <summary>
        /// The getter returns null when there is no shape manager, and Invalidate() relies on this
        /// to do nothing. The setter has no such check.
        /// </summary>
        public Control Parent
        {
            get
            {
                if (GlobleManager.shape_manager != null)
                {
                    return GlobleManager.shape_manager.canvas.parent;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                GlobleManager.shape_manager.canvas.parent = value;
            }
        }
        /// <summary>
        /// Owner used by SentToFront and SentToBottom; when it is null, those calls do nothing.
        /// </summary>
        protected ContainerBase _container;
        public ContainerBase Container
        {
            get { return _container; }
            set { _container = value; }
        }
        /// <summary>
        /// Visibilita' dello shape
        /// </summary>
        private bool _is_visible = true;
        public bool IsVisible
        {
            get { return _is_visible; }
            set { _is_visible = value; }
        }
        /// <summary>
        /// Flag che indica se e' stato cancellato
        /// </summary>
        private bool _is_delete = false;
        /// <summary>
        /// Set by Delete; SaveShapeToTable only acts on shapes where this is true.
        /// </summary>
        public bool IsDelete
        {
            get { return _is_delete; }
            set { _is_delete = value; }
        }

        /// <summary>
        /// Flag che indica se puo' essere selezionato
        /// </summary>
        private bool _isCanSelected = true;
        public bool IsCanSelected
        {
            get { return _isCanSelected; }
            set { _isCanSelected = value; }
        }

        /// <summary>
        /// Flag che indica se e' selezionato
        /// </summary>
        private bool _isSelected = false;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }
        /// <summary>
        /// Switches contains to a distance-from-segment test and turns off the minimum-size clamp
        /// in redim; copyStdProp copies it.
        /// </summary>
        public bool sonoUnaLinea;
        public bool Deleted;

        private string _HintRemarks = "";
        /// <summary>
        /// 提示备注
        /// </summary>
        public string HintRemarks
        {
            get { return _HintRemarks; }
            set { _HintRemarks = value; }
        }
        /// <summary>
        /// 要不要显示内容文本
        /// </summary>
        private bool _IsShowText = false;
        public bool IsShowText
        {
            get
            {
                return _IsShowText;
            }
            set
            {
                _IsShowText = value;
            }
        }
        /// <summary>
        /// 是拖动
        /// </summary>
        private bool _CanDrag = false;
        public bool CanDrag
        {
            get
            {
                return _CanDrag;
            }
            set
            {
                _CanDrag = value;
            }
        }
        /// <summary>
        /// bool IsLogicCoord 传入的是逻辑坐标系
        /// </summary>
        private bool _IsLogicCoord = false;
        /// <summary>
        /// Chooses how OnMouseMove computes the drag offset. When true, mouse coordinates are
        /// subtracted directly; when false, both points first go through Logic_to_Physics.
        /// </summary>
        public bool IsLogicCoord
        {
            get
            {
                return _IsLogicCoord;
            }
            set
            {
                _IsLogicCoord = value;
            }
        }
       
        /// <summary>
        /// 填充的图片
        /// </summary>
        private Bitmap _FillBitmap = null;
        public Bitmap FillBitmap
        {
            get
            {
                return (Bitmap)_FillBitmap;
            }
            set
            {
                _FillBitmap = value;
            }
        }
        /// <summary>
        /// 要不要处理鼠标轮拨
        /// </summary>
        protected bool is_process_mousewheel = false;
        public bool IsProcessMouseWheel
        {
            get { return is_process_mousewheel; }
            set { is_process_mousewheel = value; }
        }

        /// <summary>
        /// 文本标签的偏移坐标
        /// </summary>
        private PointF _RemarksOffset = new PointF();
        public PointF RemarksOffset
        {
            get
            {
                return _RemarksOffset;
            }
            set
            {
                _RemarksOffset = value;
            }
        }
        private string _ObjectStates = ""; //元件运行状态
        public string ObjectStates
        {
            get
            {
                return _ObjectStates;
            }
            set
            {
                _ObjectStates = value;
            }
        }

            
        #endregion
        
        //gruppi
        protected bool IamGroup;

        #region 矩形框选中的移动
        /// <summary>
        /// Integer logic-space bounds rebuilt by PhysicPointf2Logic from the truncated logic
        /// corners.
        /// </summary>
        protected Rectangle LogicRect = new Rectangle(0, 0, 10, 10);
        #endregion  
       
	
        //rotazione
        protected bool rot;
        /// <summary>
        /// Rotation in degrees, set by Rotate or increased by addRotation; getRotation only reports
        /// it when rot is true.
        /// </summary>
        protected int _rotation;
        //coordinate fisiche
        protected float X;
        protected float Y;
        protected float X1;
        protected float Y1;
        //------------------------------------
        //coordinate logiche
        protected float LogicX;
        /// <summary>
        /// Logic-space copies of the corners, filled only by PhysicPointf2Logic.
        /// </summary>
        protected float LogicY;
        protected float LogicX1;
        protected float LogicY1;

        //------次要
        protected float LogicStartX;
        /// <summary>
        /// PhysicPointf2Logic converts the same X, Y, X1, Y1 points again for these, so after that
        /// call they equal the Logic corner fields.
        /// </summary>
        protected float LogicStartY;
        protected float LogicStartX1;
        protected float LogicStartY1;	


        #region  start
        /// <summary>
        /// Line caps for the two ends; copyStdProp copies start but not end.
        /// </summary>
        protected LineCap start;
        #endregion

        #region  end
        protected LineCap end;
        #endregion

        #region 封装
        public bool canRotate()
        {
            return rot;
        }
        /// <summary>
        /// Returns 0 whenever rot is false, even if addRotation or Rotate has changed _rotation.
        /// </summary>
        public int getRotation()
        {
            if (canRotate())
            {
                return _rotation;
            }
            return 0;
        }
        /// <summary>
        /// Adds without wrapping into 0..359, so 350 plus 20 stores 370.
        /// </summary>
        public void addRotation(int a)
        {
            _rotation += a;
        }
        public bool AmIaGroup()
        {
            return IamGroup;
        }
        #endregion

        #region  Exposed property and methods for Group and Design time

        /// <summary>
        /// Read-only views of the corners for a property grid, grouped by the Category and
        /// Description attributes.
        /// </summary>
        [Description("X ")]
        [Category("Position")]
        public float StartPX
        {
            get { return X; }
        }
        [Description("Y ")]
        [Category("Position")]
        public float StartPY
        {
            get { return Y; }
        }
        [Description("Width ")]
        [Category("Dimention")]
        public float RectWidth
        {
            // Uses the absolute difference, so corner order does not matter: X=50 and X1=20 give a
            // width of 30.
            get { return Math.Abs(X1 - X); }
        }
        [Description("Height ")]
        [Category("Dimention")]
        public float RectHeight
        {
            get { return Math.Abs(Y1 - Y); }
        }

        /// <summary>
        /// Per-edge behaviour when a group is resized, defaulting to Resize for all four edges;
        /// copyStdProp copies all four.
        /// </summary>
        protected OnGroupResize _onGroupXRes = OnGroupResize.Resize;
        [Description("On Group Resize X")]
        [Category("Group Behav")]
        public OnGroupResize onGroupXRes
        {
            get { return _onGroupXRes; }
            set { _onGroupXRes = value; }
        }
        protected OnGroupResize _onGroupX1Res = OnGroupResize.Resize;
        [Description("On Group Resize X1")]
        [Category("Group Behav")]
        public OnGroupResize onGroupX1Res
        {
            get { return _onGroupX1Res; }
            set { _onGroupX1Res = value; }
        }
        protected OnGroupResize _onGroupYRes = OnGroupResize.Resize;
        [Description("On Group Resize Y")]
        [Category("Group Behav")]
        public OnGroupResize onGroupYRes
        {
            get { return _onGroupYRes; }
            set { _onGroupYRes = value; }
        }
        protected OnGroupResize _onGroupY1Res = OnGroupResize.Resize;
        [Description("On Group Resize Y1")]
        [Category("Group Behav")]
        public OnGroupResize onGroupY1Res
        {
            get { return _onGroupY1Res; }
            set { _onGroupY1Res = value; }
        }
        protected bool _onGroupDoubleClick = true;
        [Description("Manage On Group Double Click")]
        [Category("Group Behav")]
        public bool onGroupDoubleClick
        {
            get { return _onGroupDoubleClick; }
            set { _onGroupDoubleClick = value; }
        }


        private DashStyle _dashStyle;
        [Description("Set Border Dash Style ")]
        [Category("Appearance")]
        public virtual DashStyle LineType
        {
            get { return _dashStyle; }
            set { _dashStyle = value; }
        }
        private bool _showBorder;
        [Description("Show border when filled or contains Text")]
        [Category("Appearance")]
        public virtual bool ShowBorder
        {
            get { return _showBorder; }
            set { _showBorder = value; ;}
        }

        private Color _penColor = Color.Black;
        [Description("Pen Color")]
        [Category("Appearance")]
        public virtual Color PenColor
        {
            get { return _penColor; }
            set { _penColor = value; }
        }

        private Color _fillColor;
        [Description("Fill Color")]
        [Category("Appearance")]
        public virtual Color FillColor
        {
            get { return _fillColor; }
            set { _fillColor = value; }
        }

        [Description("Pen Width")]
        [Category("Appearance")]
        public virtual float PenWidth
        {
            get { return _penWidth; }
            set { _penWidth = value; }
        }

        private bool _filled;
        [Description("Filled/Unfilled")]
        [Category("Appearance")]
        public virtual bool Filled
        {
            get { return _filled; }
            set { _filled = value; }
        }

        private int _alpha=255;
        [Description("Trasparency")]
        [Category("Appearance")]
        public virtual int Alpha
        {
            get { return _alpha; }
            set
            {
                // Clamps into the colour alpha range 0..255: -5 is stored as 0 and 300 as 255, and
                // each out-of-range case returns early.
                if (value < 0)
                {
                    _alpha = 0;
                    return;
                }
                if (value > 255)
                {
                    _alpha = 255;
                    return;
                }
                _alpha = value;
            }
        }

        private bool _useGradientLine;
        [Category("GradientBrush")]
        [Description("True: use gradient fill color")]
        public virtual bool UseGradientLine
        {
            get { return _useGradientLine; }
            set { _useGradientLine = value; }
        }

        private Color _endColor=Color.White;
        [Category("GradientBrush")]
        [Description("Gradient End Color")]
        public virtual Color EndColor
        {
            get { return _endColor; }
            set { _endColor = value; }
        }

        private int _endalpha = 255;
        [Description("End Color Trasparency")]
        [Category("GradientBrush")]
        public virtual int EndAlpha
        {
            get { return _endalpha; }
            set
            {
                // Same clamp as Alpha, for the alpha of the gradient end colour.
                if (value < 0)
                {
                    _endalpha = 0;
                    return;
                }
                if (value > 255)
                {
                    _endalpha = 255;
                    return;
                }
                _endalpha = value;
            }
        }

        private int _gradientLen = 0;
        [Category("GradientBrush")]
        [Description("Gradient Dimension")]
        public virtual int GradientLen
        {
            get { return _gradientLen; }
            set
            {
                // A negative value is stored as 0; getBrush treats 0 as a request to size the
                // gradient by the distance between the corners.
                if (value >= 0) _gradientLen = value;
                else _gradientLen = 0;
            }
        }

        private int _gradientAngle;
        [Description("Gradient Angle")]
        [Category("GradientBrush")]
        public virtual int GradientAngle
        {
            get { return _gradientAngle; }
            set { _gradientAngle = value; }
        }

        private float _endColorPos = 1;
        [Category("GradientBrush")]
        [Description("End Color Position [0..1])")]
        public virtual float EndColorPos
        {
            get { return _endColorPos; }
            set
            {
                // Clamped to 0..1 because getBrush passes it to SetBlendTriangularShape as the
                // position of the end colour's peak.
                if (value > 1) value = 1;
                if (value < 0) value = 0;
                _endColorPos = value;
            }
        }

        /// <summary>
        /// 获得正确的控制点 有值就用 否则就用坐标它本身的
        /// </summary>
        /// <returns></returns>
        public virtual float getX()
        {
            // A control point coordinate of exactly 0 counts as unset. ControlPoint (0,15) makes
            // getX return X while getY returns 15, so a real control point on the axis x=0 cannot
            // be expressed.
            if (ControlPoint.X != 0)
            {
                return ControlPoint.X;
            }
            else
            {
                return X;
            }
        }
        /// <summary>
        /// 获得正确的控制点 有值就用 否则就用坐标它本身的
        /// </summary>
        /// <returns></returns>
        public virtual float getY()
        {
            if (ControlPoint.Y != 0)
            {
                return ControlPoint.Y;
            }
            else
            {
                return Y;
            }
        }
        /// <summary>
        /// 获得正确的控制点 有值就用 否则就用坐标它本身的
        /// </summary>
        /// <returns></returns>
        public virtual float getX1()
        {
            // When the control point is set, this returns the same value as getX, so both ends
            // resolve to the single control point.
            if (ControlPoint.X != 0)
            {
                return ControlPoint.X;
            }
            else
            {
                return X1;
            }
        }
        /// <summary>
        /// 获得正确的控制点 有值就用 否则就用坐标它本身的
        /// </summary>
        /// <returns></returns>
        public virtual float getY1()
        {
            if (ControlPoint.Y != 0)
            {
                return ControlPoint.Y;
            }
            else
            {
                return Y1;
            }
        }

       
        /// <summary>
        /// Zoom factors start at 1 and nothing in this class changes them.
        /// </summary>
        public float getGprZoomX()
        {
            return gprZoomX;
        }
        public float getGprZoomY()
        {
            return gprZoomY;
        }

  
        protected float gprZoomX = 1;
        protected float gprZoomY = 1;

        #endregion

        #region 构造函数
        public ShapeBase()
        {
            // Gives each new shape an initial ID from its hash code; callers may overwrite it
            // through ID.
            this.id = this.GetHashCode();
        }
        #endregion

        #region 拷贝和数值重算
        public ShapeBase Clone()
	    {
            // MemberwiseClone is a shallow copy: reference members such as Font, FillBitmap,
            // Container and undoEle are shared with the original, while struct values such as
            // rectangles and points are copied.
            return (ShapeBase)MemberwiseClone();
	    }	
	    public virtual void GenerateSelectBorderRectangle()
	    {
            // Goes through the Rectangle setter, so each call also adds the old and new bounds to
            // the dirty area.
            Rectangle = RectangleSource;
	    }


        #endregion

        #region 综合函数
        public virtual void TranslateControlPoint(float x_increment, float y_increment)
        {
            // The control point moves only when both coordinates are nonzero, matching the
            // getX/getY rule that 0 means unset. A control point of (5,0) stays put while the
            // corners move.
            if (ControlPoint.X != 0 && ControlPoint.Y != 0)
            {
                _controlpoint.X += x_increment;
                _controlpoint.Y += y_increment;
            }
            X += x_increment;
            Y += y_increment;
            X1 += x_increment;
            Y1 += y_increment;
            // Hook run after each translation so subclasses can rebuild geometry that depends on
            // the moved points.
            TreatControlPoint();
        }

        /// <summary>
        /// 6.3.9改进，一个父层下的图元集合提供同一个移动位置
        /// </summary>
        /// <param name="CurrentShapeParentName">当前要移动的图元父层名称</param>
        /// <param name="x_increment"></param>
        /// <param name="y_increment"></param>
        public virtual void TranslateControlPoint(string CurrentShapeParentName, float x_increment, float y_increment)
        {
            // Only shapes whose ParentShapename equals the given name move, so one call with the
            // same name moves every shape under that parent. Two empty names count as equal.
            // Unlike the other overload, this one moves only the control point and not the
            // corners.
            if (this.ParentShapename != CurrentShapeParentName)
                return;
            _controlpoint.X += x_increment;
            _controlpoint.Y += y_increment;
            TreatControlPoint();
        }
        public virtual void TreatControlPoint()
        { 
        
        }
        
        // HitTest
        public virtual bool IsEnterShape(PointF MousePoint)
        {
            // The hit area is Rectangle grown by 4 on each side: Rectangle (10,10,20,20) becomes
            // (6,6,28,28), so (7,7) is a hit. RectangleF.Contains excludes the right and bottom
            // edges.
            RectangleF r;
            // 是否在鼠标点上
            r = new RectangleF(Rectangle.Left, Rectangle.Top,
                Rectangle.Width, Rectangle.Height);
            // 扩大
            r.Inflate(new SizeF(4, 4));

            if (r.Contains(MousePoint))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        public virtual bool IsSelectedShape(PointF P)
        {
            // Selection requires both the IsCanSelected flag and a hit; IsEnterShape is not
            // evaluated when the flag is false.
            return IsCanSelected && IsEnterShape(P);
        }
        public virtual void Repaint(Graphics NewGraphics)
        {
            // Graphic is set first so that PaintSelectBorder draws on the new surface.
            // GenerateSelectBorderRectangle then refreshes Rectangle, and the dirty area is
            // cleared last, which also discards the area that refresh just added.
            this.Graphic = NewGraphics;
            GenerateSelectBorderRectangle();
            PaintSelectBorder();
            if (!_rectangle_invalidate.IsEmpty)
            {
                _rectangle_invalidate = RectangleF.Empty;  //Repaint avviene per un invalidate
            }
        }
        /// <summary>
        /// 把点集绘制出来
        /// </summary>
        public virtual void DrawPoints(List<PointF> Points, bool IsClosed)
        {
            // Nothing is drawn for unselected shapes. Each point gets a green 7.5-unit square that
            // starts 3 units up and left of the point.
            if (!this.IsSelected)
                return;
            Pen p = new Pen(Color.YellowGreen);
            p.DashStyle = DashStyle.Dash;
            //显示操作范围
            if (GlobleManager.shape_manager.ControlState == ControlStates.psDrawCurve)  // 如果为曲线 绘制操作框
            {
                foreach (PointF Point in Points)
                {
                    SolidBrush drawbrush = new SolidBrush(Color.Green);
                    this.Graphic.FillRectangle(drawbrush, new RectangleF(new PointF(Point.X - 3, Point.Y - 3), new SizeF(7.5f, 7.5f)));
                }
                if (Points.Count < 2)
                    return;
                this.Graphic.DrawLines(p, Points.ToArray());
            }
            foreach (PointF Point in Points)
            {
                SolidBrush drawbrush = new SolidBrush(Color.Green);
                this.Graphic.FillRectangle(drawbrush, new RectangleF(new PointF(Point.X - 3, Point.Y - 3), new SizeF(7.5f, 7.5f)));
            }
            // The dashed outline is drawn only for more than two points: closed as a polygon when
            // IsClosed is true, otherwise as an open polyline. Outside the curve state, one or two
            // points get markers only.
            if (Points.ToArray().Length > 2)
            {
                if (IsClosed)
                    this.Graphic.DrawPolygon(p, Points.ToArray());
                else
                    this.Graphic.DrawLines(p, Points.ToArray());
            } 
        }
        /// <summary>
        /// 重绘被选中的点
        /// </summary>
        /// <param name="SelectedPoint"></param>
        public virtual void DrawSelectedPoint(PointF SelectedPoint)
        { 
            // A red square of side MinRectWidth (6) placed from (x-3, y-3), so it is centred on
            // the point.
            System.Drawing.SolidBrush drawbrush = new SolidBrush(System.Drawing.Color.Red);
            RectangleF R = new RectangleF(SelectedPoint.X - 3, SelectedPoint.Y - 3, MinRectWidth, MinRectWidth);
			this.Graphic.FillRectangle (drawbrush, R);
        }
        public virtual void PaintSelectBorder()
        {
            // Draws eight 6x6 green handles just outside Rectangle, at the corners and the edge
            // midpoints. For Rectangle (100,50,40,20), the top-left handle is at (94,44), the
            // top-middle at (117,44) and the bottom-right at (140,70).
            if (!this.IsSelected)
                return;
            float r_w = Rectangle.Width;
            float r_h = Rectangle.Height;
            SolidBrush drawbrush = new SolidBrush(Color.Green);
            PointF P;
            RectangleF R;
            // 上
            P = new PointF(Rectangle.Left, Rectangle.Top);
            R = new RectangleF(P.X - MinRectWidth, P.Y - 6, 6, 6);
			this.Graphic.FillRectangle (drawbrush, R);
            P = new PointF(Rectangle.Left + r_w / 2, Rectangle.Top);
            R = new RectangleF(P.X - 3, P.Y - 6, 6, 6);
			this.Graphic.FillRectangle (drawbrush, R);
            P = new PointF(Rectangle.Left + r_w, Rectangle.Top);
            R = new RectangleF(P.X, P.Y - 6, 6, 6);
			this.Graphic.FillRectangle (drawbrush, R);
            // 中
            P = new PointF(Rectangle.Left, Rectangle.Top + r_h / 2);
            R = new RectangleF(P.X - 6, P.Y - 3, 6, 6);
			this.Graphic.FillRectangle (drawbrush, R);
            P = new PointF(Rectangle.Left + r_w, Rectangle.Top + r_h / 2);
            R = new RectangleF(P.X, P.Y - 3, 6, 6);
			this.Graphic.FillRectangle (drawbrush, R);
            // 下
            P = new PointF(Rectangle.Left, Rectangle.Top + r_h);
            R = new RectangleF(P.X - 6, P.Y , 6, 6);
			this.Graphic.FillRectangle (drawbrush, R);
            P = new PointF(Rectangle.Left + r_w / 2, Rectangle.Top + r_h);
            R = new RectangleF(P.X - 3, P.Y, 6, 6);
			this.Graphic.FillRectangle (drawbrush, R);
            P = new PointF(Rectangle.Left + r_w, Rectangle.Top + r_h);
            R = new RectangleF(P.X, P.Y, 6, 6);
			this.Graphic.FillRectangle (drawbrush, R);

        }

        /// <summary>
        /// Invalidate dell'oggetto
        /// </summary>
        public void Invalidate()
        {
            // Parent is null when there is no shape manager, so the call does nothing in that
            // case.
            if (Parent == null)
            {
                return;
            }
            
            // The float dirty area is truncated to ints, so (-10.7, 5.9, 70.4, 40.2) becomes (-10,
            // 5, 70, 40). The dirty area is not cleared here; Repaint clears it.
            System.Drawing.Rectangle inv = new System.Drawing.Rectangle((int)_rectangle_invalidate.Left, (int)_rectangle_invalidate.Top, (int)_rectangle_invalidate.Width, (int)_rectangle_invalidate.Height);
  		
			Parent.Invalidate (inv);
        }
        public void Invalidate(Rectangle rect)
        {
            // Passes the caller's rectangle straight to the parent and ignores the gathered dirty
            // area; this overload does not test Parent for null.
            Parent.Invalidate(rect);
        }
        #endregion
        #region 鼠标键盘事件
        public virtual void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Only records the button state; the drag start point comes from the manager's
            // Last_Mousedown_Point, not from this event.
            this.IsDown = true;
        }
        public virtual void OnMouseClick(object sender, MouseEventArgs e)
        {
            Invalidate();
        }
        /// <summary>
        /// 放到TM5,TM6上时获取具体时
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public virtual bool isOver(MouseEventArgs e)
        {
            return false;
        }
        public virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Dragging happens only while the manager reports the button down. The offset is
            // measured from the manager's mouse-down point, not from the previous move event.
            if (GlobleManager.shape_manager != null && GlobleManager.shape_manager.cur_mouse_down)
            {
                //根据鼠标按下的位置
                PointF logic_point = GlobleManager.shape_manager.Last_Mousedown_Point;
                if (IsLogicCoord)   //坐标系统转换  p_x
                {
                    // Coordinates are used as given: a mouse-down at (100,40) and a mouse at
                    // (112,35) translate the shape by (12,-5).
                    TranslateControlPoint(e.X - logic_point.X, e.Y - logic_point.Y);
                }
                else
                {
                    // Both points go into one array so they pass through the same conversion; the
                    // converted values are read back from the array before the difference is
                    // taken.
                    PointF[] points = new PointF[] { (PointF)e.Location, logic_point };
                    GlobleManager.shape_manager.Logic_to_Physics(points);
                    TranslateControlPoint(points[0].X - points[1].X, points[0].Y - points[1].Y);
                }
            }
        }
        public virtual void OnMouseUp(object sender, MouseEventArgs e)
        {
            this.IsDown = false;

        }
        public virtual void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
           
        }
        public virtual void OnMouseWheel(object sender, MouseEventArgs e)
        { 
        
        }

        public virtual bool OnPopupMenu(object sender, EventArgs e)
        {
            return false;
        }
        #endregion
        #region  Persistence Virtual
        public virtual void SaveShapeToTable()
        {
            // Acts only on shapes marked by Delete. PostDelete itself calls DeleteShape, so
            // DeleteShape runs twice here with the same shape and type.
            if (IsDelete)
            {
                PostDelete();
                GlobleManager.shape_manager.DeleteShape(this,_GraphicsType);
            }    
        }
        public virtual void PreDelete()
        {

        }
        public virtual void Delete()
        {
            // Only hides and flags the shape; removal from the manager happens later through
            // SaveShapeToTable or PostDelete.
            _is_visible = false;
            _is_delete = true;
        }
        public virtual void PostDelete()
        {
            GlobleManager.shape_manager.DeleteShape(this,_GraphicsType);
        }
        #endregion

        #region 滤复写方法接口
        public virtual void SentToFront()
        {
            // Z-order changes are delegated to the owning container; a shape without a container
            // is left where it is.
            if (Container != null)
            {
                Container.SendToFront(this);
            }
        }
        public virtual void SentToBottom()
        {
            if (Container != null)
            {
                Container.SendToBottom(this);
            }
        }

        //serializzazione
        public virtual void SaveToStream(System.Runtime.Serialization.SerializationInfo info, int orderNumber)
        {
            // Only the fill colour, as an ARGB int, and the pen width are written. The order
            // number suffix keeps the keys of several shapes distinct within one
            // SerializationInfo, and InvariantCulture keeps the key text independent of locale.
            info.AddValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}", entryColor, orderNumber), FillColor.ToArgb());       
            info.AddValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}", entryPenWidth, orderNumber), PenWidth);  
        }
        public virtual void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            // LoadFromStream must be called with the same order number used when saving. The
            // shape's ID is then replaced with a fresh hash code rather than read from the stream.
            int color = info.GetInt32(String.Format(CultureInfo.InvariantCulture, "{0}{1}", entryColor, orderNumber));
            this.FillColor = Color.FromArgb(color);
            this.PenWidth = info.GetSingle(String.Format(CultureInfo.InvariantCulture, "{0}{1}", entryPenWidth, orderNumber));
            this.id = this.GetHashCode();
        }
        //----------------------------------------
        //---------------Group Operation----------
        public virtual void AddGp(GraphicsPath gp)
        {

        }
        public virtual ArrayList deGroup()
        {
            // Returns null here; subclasses that are groups return their members.
            return null;
        }

        //------------
        public virtual void Select()
        {

        }
        public virtual void Select(RichTextBox r)
        {

        }
        public virtual void ShowEditor(richForm2 f)
        {

        }
        public virtual void AfterLoad()
        {

        }
        //------------
        public virtual void CopyFrom(ShapeBase shapeBase)
        {

        }
        //--------------------
        public virtual ShapeBase Copy()
        {
            // Returns null here; subclasses produce the real copy.
            return null;
        }
        protected void copyGradprop(ShapeBase shapeBase)
        {
            // Copies only the six gradient fields, assigning the backing fields directly so that
            // no setter clamping or override runs.
            _useGradientLine = shapeBase._useGradientLine;
            _endColor = shapeBase._endColor;
            _endalpha = shapeBase._endalpha;
            _gradientLen = shapeBase._gradientLen;
            _gradientAngle = shapeBase._gradientAngle;
            _endColorPos = shapeBase._endColorPos;
        }
        protected  float scaledPenWidth()
        {
            // Returns PenWidth unchanged; no scale factor is applied.
            return PenWidth;
        }

        public void Fit2grid(int gridsize)
        {
            // The int cast truncates toward zero, so with gridsize 10, 37 snaps to 30 but -37
            // snaps to -30.
            X = gridsize * ((int)(X / gridsize));
            Y = gridsize * ((int)(Y / gridsize));
            X1 = gridsize * ((int)(X1 / gridsize));
            Y1 = gridsize * ((int)(Y1 / gridsize));

        }
        #region 旋转计算
        public virtual void Rotate(float x, float y)
        {
            // The angle from _rotate is truncated to whole degrees and replaces the current
            // rotation; it is not added to it.
            float angle = _rotate(x, y);
            _rotation = (int)angle;
        }
        protected PointF rotatePoint(PointF p, int RotAng)
        {
            // Rotates about the origin (0,0), not about the shape's centre. At 90 degrees, (1,0)
            // maps to (0,1), which appears clockwise on a y-down screen.
            double ang = RotAng * Math.PI / 180; //Converto in radianti
            double s = Math.Sin(ang);
            double c = Math.Cos(ang);
            float X = (float)(p.X * c - p.Y * s);
            float Y = (float)(p.Y * c + p.X * s);
            return new PointF(X, Y);
        }

        protected float _rotate(float x, float y)
        {
            // The centre is the midpoint of the corners, truncated to int before the angle is
            // measured.
            Utilities.Geometry.Point center = new Utilities.Geometry.Point((int)(X + ((X1 - X) / 2)), (int)(Y + ((Y1 - Y) / 2)));
            float relativeX = x - (float)center.X;
            float relativeY = y - (float)center.Y;
            float add = 0;
            float teta_ = 0;
            float teta = 0;
            // Chooses a base angle by quadrant and adds the acute angle from atan. Relative
            // (10,10) gives 90+45=135, and relative (-10,-10) gives 270+45=315. A point directly
            // above gives 0, and a point directly to the right gives 90.
            if (relativeX > 0 & relativeY > 0)
            {
                add = 90f;
                teta_ = (float)Math.Abs(Math.Atan(relativeY / relativeX) * 180.0 / Math.PI);
            }
            else if (relativeX <= 0 & relativeY >= 0)
            {
                add = 180f;
                if (relativeY > 0)
                {
                    teta_ = (float)Math.Abs(Math.Atan(relativeX / relativeY) * 180.0 / Math.PI);
                }
            }
            else if (relativeX < 0 & relativeY < 0)
            {
                add = 270f;
                teta_ = (float)Math.Abs(Math.Atan(relativeY / relativeX) * 180.0 / Math.PI);
            }
            else
            {
                add = 0;
                teta_ = (float)Math.Abs(Math.Atan(relativeX / relativeY) * 180.0 / Math.PI);
            }
            teta = add + teta_;
            return teta;

        }
        private float getDimX()
        {
            return ((float)(Math.Sqrt(Math.Pow((double)RectWidth, 2) + Math.Pow((double)RectHeight, 2)) - RectWidth) / 2);
        }
        private float getDimY()
        {
            return ((float)(Math.Sqrt(Math.Pow((double)RectWidth, 2) + Math.Pow((double)RectHeight, 2)) - RectHeight) / 2);
        }
        #endregion
        #region 协助绘制助手
        protected Brush getBrush()
        {
            // Returns null when Filled is false. Otherwise a new brush is created on every call,
            // either gradient or solid, with FillColor at Alpha.
            if (Filled)
            {
                if (UseGradientLine)
                {
                    float pw = 0;
                    float ph = 0;
                    // With GradientLen 0, the gradient square takes the corner distance as its
                    // side: corners (0,0) and (30,40) give a 50x50 square placed at (X,Y).
                    if (GradientLen > 0)
                    {
                        pw = GradientLen;
                        ph = GradientLen;
                    }
                    else
                    {
                        pw = Dist(X, Y, X1, Y1);
                        ph = Dist(X, Y, X1, Y1);
                    }
                    LinearGradientBrush l = new LinearGradientBrush(new System.Drawing.RectangleF(X, Y, pw, ph), Trasparency(FillColor, Alpha), Trasparency(EndColor, EndAlpha), GradientAngle, true);
                    // The end colour peaks at EndColorPos along the gradient at 95% strength.
                    // TileFlipXY mirrors the pattern outside the square, so the fill continues
                    // past it.
                    l.SetBlendTriangularShape(EndColorPos, 0.95f);
                    l.WrapMode = WrapMode.TileFlipXY;
                    return l;
                }
                else
                    return new SolidBrush(Trasparency(FillColor, Alpha));
            }
            else return null;
        }
        protected void copyStdProp(ShapeBase from, ShapeBase to)
        {
            // Copies geometry, flags, appearance, group behaviour and gradient settings from one
            // shape to another. Alpha, LineType, FillColor, Filled, PenColor and ShowBorder go
            // through their virtual setters, while pen width and gradient fields are written
            // directly.
            to.X = from.X;
            to.X1 = from.X1;
            to.Y = from.Y;
            to.Y1 = from.Y1;
            to.start = from.start;
            to.sonoUnaLinea = from.sonoUnaLinea;
            to.Alpha = from.Alpha;
            to.LineType = from.LineType;
            to.FillColor = from.FillColor;
            to.Filled = from.Filled;
            to.PenColor = from.PenColor;
            to._penWidth = from.PenWidth;
            to.ShowBorder = from.ShowBorder;
            to._onGroupX1Res = from._onGroupX1Res;
            to._onGroupXRes = from._onGroupXRes;
            to._onGroupY1Res = from._onGroupY1Res;
            to._onGroupYRes = from._onGroupYRes;
            to._useGradientLine = from._useGradientLine;
            to._endColor = from._endColor;
            to._endalpha = from._endalpha;
            to._gradientLen = from._gradientLen;
            to._gradientAngle = from._gradientAngle;
            to._endColorPos = from._endColorPos;
        }
        protected float Dist(float x, float y,
                            float x1, float y1)
        {
            // Plain Euclidean distance computed in double and returned as float.
            return (float)(Math.Sqrt(Math.Pow((double)(x - x1), 2) + Math.Pow((double)(y - y1), 2)));
        }
        protected Color dark(Color c, int v, int a)
        {
            // Subtracts v from each channel and clamps into 0..255, so a negative v lightens.
            // (200,100,10) with v=50 becomes (150,50,0); the alpha a is clamped the same way.
            int r = c.R;
            r -= v;
            if (r < 0) r = 0;
            if (r > 255) r = 255;
            int g = c.G;
            g -= v;
            if (g < 0) g = 0;
            if (g > 255) g = 255;
            int b = c.B;
            b -= v;
            if (b < 0) b = 0;
            if (b > 255) b = 255;
            if (a > 255) a = 255;
            if (a < 0) a = 0;
            return Color.FromArgb(a, r, g, b);
        }
        protected Color Trasparency(Color c, int v)
        {
            // Keeps the RGB values of c and replaces only its alpha, after clamping v into 0..255.
            if (v < 0) v = 0;
            if (v > 255) v = 255;
            return Color.FromArgb(v, c);
        }
        public bool contains(PointF PE)
        {
            if (sonoUnaLinea)
            {
                // For lines, a point hits when the sum of its distances to both ends is under the
                // segment length plus a 10-unit logic tolerance. With ends (0,0) and (100,0) and a
                // tolerance of 10, (50,0) sums to 100 and hits, while (50,30) sums to about 116.6
                // and misses.
                float dis = Dist(PE.X, PE.Y, X, Y) + Dist(PE.X, PE.Y, X1, Y1);
                float disReal = Dist(X1, Y1, X, Y) + GlobleManager.shape_manager.LogicLengthToPhysic(10);
                return (dis < disReal);
            }
            else
            {
                // The rectangle starts at (X, Y1) with height Y-Y1, which matches the ordering
                // redim keeps for shapes that are not lines.
                RectangleF rr = new RectangleF(X, Y1, X1 - X, Y - Y1);
                return rr.Contains(PE);
            }
        }


        #endregion

        #region 编辑函数

        public virtual void redim(float x, float y, string redimSt)
        {
            // The compass string names the dragged handle, and only the corner values on that side
            // move. An unknown string moves nothing but still goes through the clamp below.
            switch (redimSt)
            {
                case "NW":
                    X += x;
                    Y += y;
                    break;
                case "N":
                    Y += y;
                    break;
                case "NE":
                    X1 += x;
                    Y += y;
                    break;
                case "E":
                    X1 += x;
                    break;
                case "SE":
                    X1 += x;
                    Y1 += y;
                    break;
                case "S":
                    Y1 += y;
                    break;
                case "SW":
                    X += x;
                    Y1 += y;
                    break;
                case "W":
                    X += x;
                    break;
            }
            if (!sonoUnaLinea)
            {
                // Shapes that are not lines keep a minimum size. If an "E" drag takes X1 from 20
                // to -10 while X is 0, X1 is reset to X plus the physical length of 10 logic
                // units.
                if (X1 <= X) X1 = X + GlobleManager.shape_manager.LogicLengthToPhysic(10);
                if (Y1 >= Y) Y1 = Y - GlobleManager.shape_manager.LogicLengthToPhysic(10);
            }
        }
        public virtual void endMoveRedim()
        {

        }
        /// <summary>
        /// 物理坐标转换为逻辑坐标
        /// </summary>
        protected virtual void PhysicPointf2Logic()
        {
            // Each corner is converted in place through a ref argument.
            PointF start_point = new PointF(X, Y);
            GlobleManager.shape_manager.Physics_to_Logic(ref start_point);
            LogicX = start_point.X;
            LogicY = start_point.Y;
            PointF end_point = new PointF(X1, Y1);
            GlobleManager.shape_manager.Physics_to_Logic(ref end_point);
            LogicX1 = end_point.X;
            LogicY1 = end_point.Y;
            // The logic corners are truncated to int before subtracting, so LogicX 10.8 and
            // LogicX1 50.2 give a left of 10 and a width of 40. Reversed corners give a negative
            // width.
            LogicRect = new System.Drawing.Rectangle((int)LogicX, (int)LogicY, (int)LogicX1 - (int)LogicX, (int)LogicY1 - (int)LogicY);
            PointF start_origin = new PointF(X, Y);
            GlobleManager.shape_manager.Physics_to_Logic(ref start_origin);
            LogicStartX = start_origin.X;
            LogicStartY = start_origin.Y;
            PointF end_origin = new PointF(X1, Y1);
            GlobleManager.shape_manager.Physics_to_Logic(ref end_origin);
            LogicStartX1 = end_origin.X;
            LogicStartY1 = end_origin.Y;
        }
        #endregion
        #region UndoRedo
        public ShapeBase undoEle;

        /// <summary>
        /// One undo record: the shape affected, its old and new snapshots, and an operation name.
        /// The constructor takes the new snapshot before the old one.
        /// </summary>
        public class buffEle
        {
            public ShapeBase objRef;
            public string op;
            public ShapeBase oldE;
            public ShapeBase newE;
            public buffEle(ShapeBase refe, ShapeBase newe, 
                        ShapeBase olde, string o)
            {
                objRef = refe;
                oldE = olde;
                newE = newe;
                op = o;
            }
            
        }
        /// <summary>
        /// Node of the doubly linked undo list; Prec points to the older neighbour and Next to the
        /// newer one.
        /// </summary>
        public class buffObj
        {
            public buffObj Next;
            public buffObj Prec;
            public object elem;
            public buffObj(object o)
            {
                elem = o;
            }
        }
        /// <summary>
        /// Bounded history. Bottom is the oldest kept node, Current is the cursor, and N_elem
        /// counts the nodes from Bottom up to Current. At_Bottom is true while the buffer is empty,
        /// and after Undo has returned the oldest entry.
        /// </summary>
        public class UndoBuffer
        {
            private buffObj Top;
            private buffObj Bottom;
            private buffObj Current;
            private int _BuffSize;
            private int _N_elem;
            private bool At_Bottom;

            public UndoBuffer(int i)
            {
                this.BuffSize = i;
                this._N_elem = 0;
                this.Top = null;
                this.Bottom = null;
                this.Current = null;
                this.At_Bottom = true;
            }
            public int BuffSize
            {
                get { return _BuffSize; }
                set { _BuffSize = value; }
            }
            public int N_elem
            {
                get { return _N_elem; }
            }
            public void add2Buff(object o)
            {
                // Null entries are ignored. A new node is linked directly after Current, so any
                // nodes that were ahead of the cursor (the redo branch) are cut off.
                if (o != null)
                {
                    //creo un oggetto buffobj
                    buffObj obj = new buffObj(o);
                    //lista vuota
                    if (N_elem == 0)
                    {
                        obj.Next = null;
                        obj.Prec = null;
                        this.Top = obj;
                        this.Bottom = obj;
                        this.Current = obj;
                    }
                    else
                    {
                        obj.Prec = Current;
                        obj.Next = null;
                        Current.Next = obj;
                        Top = obj;
                        Current = obj;
                        //lista fatta con un elemento
                        if (N_elem == 1)
                        {
                            Bottom.Next = obj;
                        }

                    }
                    _N_elem++;
                    // When the count passes BuffSize, the oldest node is dropped. With BuffSize 2,
                    // adding A, B and C moves Bottom from A to B and leaves the count at 2.
                    if (this.BuffSize < N_elem)
                    {
                        Bottom = Bottom.Next;
                        Bottom.Prec = null;
                        _N_elem--;
                    }
                    this.At_Bottom = false;
                }

            }

            public object Undo()
            {
                // Returns the entry at the cursor, then steps back. At the oldest node the cursor
                // stays and At_Bottom is set, so with A and B stored, Undo returns B, then A, then
                // A again.
                if (Current != null)
                {
                    object o = Current.elem;
                    //non sono in fondo alla lista
                    if (Current.Prec != null)
                    {
                        Current = Current.Prec;
                        _N_elem--;
                        At_Bottom = false;

                    }
                    else
                    {
                        At_Bottom = true;
                    }
                    return o;

                }
                else
                {
                    return null;
                }
            }
            public object Redo()
            {
                if (Current != null)
                {
                    // After the oldest entry has been undone, the first Redo only clears the flag
                    // and returns that same entry without moving. Otherwise the cursor advances if
                    // a newer node exists. At the newest node, the current entry is returned
                    // again.
                    if (At_Bottom == false)
                    {

                        if (Current.Next != null)
                        {
                            Current = Current.Next;
                            _N_elem++;
                        }
                    }
                    else
                    {
                        this.At_Bottom = false;
                    }
                    object o = Current.elem;
                    return o;
                }
                else
                {
                    return null;
                }
            }
            public bool unDoable()
            {
                // False on an empty buffer, because the constructor sets At_Bottom to true.
                return (At_Bottom == false);
            }
            public bool unRedoable()
            {
                // Reports only whether a node exists after the cursor; At_Bottom is not taken into
                // account.
                if (this.Current == null)
                {
                    return false;
                }
                else
                {
                    if (Current.Next == null)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

        }
        #endregion
        #endregion
    }
}
