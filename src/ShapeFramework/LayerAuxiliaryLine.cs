/*
 * Presents an auxiliary-line layer whose styling and ownership settings live in one serializable
 * ParameterAuxiliaryLine object. That object is shown in a property grid through wrapper
 * properties, and WriteParameter and ReadParameter save it to and load it from ParameterFilePath.
 * Shapes are rebuilt in two steps: BeforeCreateShapes clears the layer's shape dictionary, then
 * CreateShapes builds one AuxiliaryLine per record of the bound DataLayerAuxiliaryLine. Later
 * edits to layer properties reach a single shape through ShapePropertyChanged, which copies the
 * matching layer value onto it and marks it edited.
 */
namespace VELVEMEX.ShapeFramework
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Utilities.Drawing;
    using Utilities.Geometry;
    using Utilities.Serialize;
    using Utilities.Transform;

    /// <summary>
    /// 参数(方便查询)
    /// </summary>
    [Serializable]
    public class ParameterAuxiliaryLine : Parameter
    {
        public string DW = "示例单位";        //所属单位
        public string QK = "示例区块";              //所属区块
        public string FL = "辅助线";            //分类
        /// <summary>
        /// An alpha of 100 out of 255 makes the default pen semi-transparent black; the default
        /// fill colour below is likewise semi-transparent red.
        /// </summary>
        public System.Drawing.Color PenColor = System.Drawing.Color.FromArgb(100, 0, 0, 0);          //画笔颜色
        public float PenWidth = 1;                     //画笔宽度
        public bool Closed = false;            //是否闭合
        public bool Smooth = false;            // 是否圆滑
        public bool Fill = false;              //是否填充
        public System.Drawing.Color FillColor = System.Drawing.Color.FromArgb(100, 255, 0, 0);       //填充颜色
        public string PZR = "admin";                 //批准人
        /// <summary>
        /// Holds the time this parameter object was constructed; ReadParameter replaces the whole
        /// object, so a loaded file supplies its own value instead.
        /// </summary>
        public DateTime XGSJ = DateTime.Now;                 //修改时间
    }

    /// <summary>
    /// 辅助线层
    /// </summary>
    [Serializable]
    public class ShapeLayerAuxiliaryLine : ShapeLayer
    {
        #region 字段
        /// <summary>
        /// 辅助线层参数
        /// </summary>
        private ParameterAuxiliaryLine parameter_auxiliary_line = new ParameterAuxiliaryLine();

        /// <summary>
        /// 图形辅助线列表
        /// </summary>
        private Dictionary<string, Shape> shape_auxiliary_line_list = new Dictionary<string, Shape>();
        #endregion
        #region 属性


        /// <summary>
        /// 所属单位
        /// </summary>
        [Category("辅助线")]
        [DisplayName("单位")]
        public string DW
        {
            set { this.parameter_auxiliary_line.DW = value; }
            get { return this.parameter_auxiliary_line.DW; }
        }

        /// <summary>
        /// 所属区块
        /// </summary>
        [Category("辅助线")]
        [DisplayName("区块")]
        public string QK
        {
            set { this.parameter_auxiliary_line.QK = value; }
            get { return this.parameter_auxiliary_line.QK; }
        }

        /// <summary>
        /// 分类
        /// </summary>
        [Category("辅助线")]
        [DisplayName("分类")]
        public string FL
        {
            set { this.parameter_auxiliary_line.FL = value; }
            get { return this.parameter_auxiliary_line.FL; }
        }

        /// <summary>
        /// 画笔
        /// </summary>
        [Category("辅助线")]
        [DisplayName("画笔")]
        public Pen Pen
        {
            // Only Color and Width are kept from the assigned pen; its dash style is not stored in
            // the parameter object.
            set 
            {
                this.parameter_auxiliary_line.PenColor = value.Color;
                this.parameter_auxiliary_line.PenWidth = value.Width; 
            }
            // Builds a fresh pen on every read, so changing the returned pen's colour or width
            // does not touch the layer until the pen is assigned back.
            get { return new Pen(this.parameter_auxiliary_line.PenColor, this.parameter_auxiliary_line.PenWidth); }
        }

        /// <summary>
        /// 是否闭合
        /// </summary>
        [Category("辅助线")]
        [DisplayName("是否闭合")]
        public bool Closed
        {
            set { this.parameter_auxiliary_line.Closed = value; }
            get { return this.parameter_auxiliary_line.Closed; }
        }

        /// <summary>
        /// 是否圆滑
        /// </summary>
        [Category("辅助线")]
        [DisplayName("是否圆滑")]
        public bool Smooth
        {
            set { this.parameter_auxiliary_line.Smooth = value; }
            get { return this.parameter_auxiliary_line.Smooth; }
        }

        /// <summary>
        /// 是否填充
        /// </summary>
        [Category("辅助线")]
        [DisplayName("是否填充")]
        public bool Fill
        {
            set { this.parameter_auxiliary_line.Fill = value; }
            get { return this.parameter_auxiliary_line.Fill; }
        }

        /// <summary>
        /// 填充颜色
        /// </summary>
        [Category("辅助线")]
        [DisplayName("填充颜色")]
        public Brush FillBrush
        {
            set 
            {
                // A brush that is not a SolidBrush makes the cast yield null, and the Color access
                // then throws; the empty catch swallows that and leaves the previous fill colour
                // in place.
                try
                {
                    this.parameter_auxiliary_line.FillColor = (value as SolidBrush).Color;
                }
                catch {}
            }
            // Like the pen getter, this returns a new brush built from the stored colour on every
            // read.
            get { return new SolidBrush(this.parameter_auxiliary_line.FillColor); }
        }

        /// <summary>
        /// 修改人
        /// </summary>
        [Category("辅助线")]
        [DisplayName("编辑人")]
        public string PZR
        {
            set { this.parameter_auxiliary_line.PZR = value; }
            get { return this.parameter_auxiliary_line.PZR; }
        }

        /// <summary>
        /// 修改时间
        /// </summary>
        [Category("辅助线")]
        [DisplayName("修改时间")]
        public DateTime XGSJ
        {
            set { this.parameter_auxiliary_line.XGSJ = value; }
            get { return this.parameter_auxiliary_line.XGSJ; }
        }

        /// <summary>
        /// Hidden from the property grid; the dictionary is emptied by BeforeCreateShapes before
        /// every rebuild.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Shape> ShapeAuxiliaryLineList
        {
            get { return this.shape_auxiliary_line_list; }
        }
        #endregion

        public ShapeLayerAuxiliaryLine(ShapeManager shape_manager, string name)
            : base(shape_manager, name)
        {
            // Sets the base-class save_to_database flag, as the data-bound constructor below also
            // does.
            this.save_to_database = true;
        }

        public ShapeLayerAuxiliaryLine(ShapeManager shape_manager, string name, DataLayerAuxiliaryLine data_layer_well)
            : base(shape_manager, name, data_layer_well)
        {
            this.save_to_database = true;
        }

        public override ShapeLayer Clone()
        {
            // The clone is created without a data layer and then receives this layer's state
            // through Copy.
            ShapeLayer return_shape_layer = new ShapeLayerAuxiliaryLine(shape_manager, this.Name);
            return_shape_layer.Copy(this);
            return return_shape_layer;
        }

        public override void Copy(ShapeLayer other)
        {
            // The cast yields null for any other layer type, so other must be a
            // ShapeLayerAuxiliaryLine. Beyond the base state, only DW, QK and FL are copied, so
            // pen, closure, smoothing and fill settings stay at the new layer's defaults.
            ShapeLayerAuxiliaryLine other_layer = other as ShapeLayerAuxiliaryLine;
            base.Copy(other_layer);
            this.DW = other_layer.DW;
            this.QK = other_layer.QK;
            this.FL = other_layer.FL;
        }

        /// <summary>
        /// 读取参数
        /// </summary>
        protected override void ReadParameter()
        {
            // Replaces the whole parameter object, so every wrapper property afterwards reads the
            // loaded values.
            this.parameter_auxiliary_line = NewSerializeHelper<ParameterAuxiliaryLine>.Deserialize2File(ParameterFilePath);
        }

        /// <summary>
        /// 写参数
        /// </summary>
        public override void WriteParameter()
        {
            //参数文件流
            NewSerializeHelper<ParameterAuxiliaryLine>.Serialize2File(this.parameter_auxiliary_line, ParameterFilePath);
        }

        /// <summary>
        /// 创建之前的操作
        /// </summary>
        public override void BeforeCreateShapes()
        {
            // The base preparation runs first, then the dictionary is cleared so shapes from a
            // previous build are no longer listed.
            base.BeforeCreateShapes();
            this.shape_auxiliary_line_list.Clear();
        }

        /// <summary>
        /// 根据数据创建图形
        /// </summary>
        public override bool CreateShapes()
        {
            // Returns false when the base step fails. Otherwise data_layer is expected to be a
            // DataLayerAuxiliaryLine, because data_line is used without a null check.
            if (!base.CreateShapes()) return false;
            DataLayerAuxiliaryLine data_line = data_layer as DataLayerAuxiliaryLine;
            //从数据库读取辅助线数据
            foreach (KeyValuePair<string, DataLayerAuxiliaryLine.AuxiliaryLine> var in data_line.AuxiliaryLineInfo)
            {
                // A record that throws anywhere in this block is skipped and the loop moves on;
                // the method still returns true.
                try
                {
                    // Each record's DD value goes to the AuxiliaryLine constructor, and the
                    // shape's settings are then copied field by field from the record rather than
                    // from the layer parameters.
                    AuxiliaryLine main_line = new AuxiliaryLine(this, var.Value.DD, false);
                    main_line.Name = main_line.Caption = var.Value.MC;
                    main_line.FromTable = true;
                    main_line.DW = var.Value.DW;         //所属单位
                    main_line.QK = var.Value.QK;        //所属区块
                    main_line.FL = var.Value.FL;        //分类
                    main_line.ID = var.Value.XID;       //标识
                    // The pen is built from XYS and XKD, and its dash style is then set from XLB
                    // on that same instance.
                    main_line.Pen = new Pen(var.Value.XYS, var.Value.XKD);  //画笔
                    main_line.Pen.DashStyle = var.Value.XLB;
                    main_line.Closed = var.Value.SFBH;  //是否闭合
                    main_line.Smooth = var.Value.SFYH; // 是否圆滑
                    main_line.Fill = var.Value.SFTC;    //是否填充
                    main_line.FillBrush = new SolidBrush(var.Value.TCYS);   //填充颜色
                    main_line.Tooltip = var.Value.BZ;   //备注
                    main_line.PZR = var.Value.PZR;      //批准人
                    main_line.XGSJ = var.Value.XGSJ;    //修改时间
                }
                catch (Exception)
                { 
                }
            }

            return true;
        }

        /// <summary>
        /// 设置默认图形属性
        /// </summary>
        /// <param name="shape"></param>
        protected override void SetDefaultProperty(Shape shape)
        {
            AuxiliaryLine auxiliary_line = shape as AuxiliaryLine;
        }

        /// <summary>
        /// 图形属性改变
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="property_name"></param>
        protected override void ShapePropertyChanged(Shape shape, string property_name)
        {
            AuxiliaryLine temp_shape = shape as AuxiliaryLine;
            if (temp_shape != null)
            {
                // Runs only for AuxiliaryLine shapes; the base handler is called before any layer
                // value is copied across.
                base.ShapePropertyChanged(shape, property_name);

                // property_name is matched against display names. A name with no case here still
                // sets the Edited flag below.
                switch (property_name)
                {
                    case "单位":
                        temp_shape.DW = this.DW;
                        break;
                    case "区块":
                        temp_shape.QK = this.QK;
                        break;
                    case "分类":
                        temp_shape.FL = this.FL;
                        break;
                    case "画笔颜色":
                    case "画笔宽度":
                    case "画笔虚线风格":
                        // The shape receives its own pen copy, built from the layer's stored
                        // colour and width.
                        temp_shape.Pen = this.Pen.Clone();
                        break;
                    case "是否闭合":
                        temp_shape.Closed = this.Closed;
                        break;
                    case "是否圆滑":
                        temp_shape.Smooth = this.Smooth;
                        break;
                    case "是否填充":
                        temp_shape.Fill = this.Fill;
                        break;
                    case "填充颜色":
                        temp_shape.FillBrush = this.FillBrush;
                        break;
                }
                //设置修改标识
                temp_shape.Edited = true;
            }
        }

        public override string ToString()
        {
            return "ShapeLayerAuxiliaryLine";
        }
    }
}
