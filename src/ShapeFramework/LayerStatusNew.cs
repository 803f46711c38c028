/*
 * Shows a status layer that places one StatusNew symbol per well record of the bound
 * DataLayerStatusNew, at the well's coordinates. Drawing style (draw type, colour list, border
 * pen, angles, scale factor and ratio list) is held in a serializable ParameterStatusNew and
 * copied onto every symbol at creation. When ShapePropertyChanged reports one of those settings by
 * its display name, that value is copied again onto the affected symbol. A symbol's scale is the
 * layer's K multiplied by ZCB. Building also requires a layer named 井位图 of type ShapeLayerWell to
 * exist.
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
    /// 参数
    /// </summary>
    [Serializable]
    public class ParameterStatusNew : Parameter
    {
        /// <summary>
        /// Stays at the enum's default value until it is set or loaded.
        /// </summary>
        public DrawType DrawType;                           //绘图类型
        public float StartAngle = 0;                        //开始角度
        /// <summary>
        /// Semicolon-separated entries, three by default, each made of four comma-separated
        /// numbers; the string is handed to each symbol unchanged.
        /// </summary>
        public string ColorStr = "255,0,140,0;255,255,0,0;255,0,0,255";           //颜色列表
        public System.Drawing.Color PenColor = System.Drawing.Color.FromArgb(100, 0, 0, 0);       //画笔颜色
        public float PenWidth = 1f;                          //画笔宽度
        public float RotateAngle = 360;                     //旋转角度
        /// <summary>
        /// K and ZCB are always applied together: each symbol's scale is K * ZCB, so K = 2 and ZCB
        /// = 1.5 give 3.
        /// </summary>
        public float K = 1;                                 //缩放系数
        public float ZCB = 1;                               //注采比
        /// <summary>
        /// Three equal ratios by default, in the same semicolon-separated form as ColorStr.
        /// </summary>
        public string KListStr = @"1;1;1";                       //比例列表
    }

    /// <summary>
    /// 现状图层
    /// </summary>
    [Serializable]
    public class ShapeLayerStatusNew : ShapeLayer
    {
        #region 字段
        /// <summary>
        /// 现状图参数
        /// </summary>
        private ParameterStatusNew parameter_status = new ParameterStatusNew();
        #endregion
        #region 属性
        /// <summary>
        /// 绘图类型
        /// </summary>
        [Category("现状图")]
        [DisplayName("绘图类型")]
        public DrawType DrawType
        {
            set { this.parameter_status.DrawType = value; }
            get { return this.parameter_status.DrawType; }
        }

        /// <summary>
        /// 颜色列表
        /// </summary>
        [Category("现状图")]
        [DisplayName("颜色列表")]
        public string ColorStr
        {
            set { this.parameter_status.ColorStr = value; }
            get { return this.parameter_status.ColorStr; }
        }

        /// <summary>
        /// 画笔
        /// </summary>
        [Category("现状图")]
        [DisplayName("画笔")]
        public Pen Pen
        {
            // Keeps only the colour and width of the assigned pen.
            set 
            { 
                this.parameter_status.PenColor = value.Color; 
                this.parameter_status.PenWidth = value.Width; 
            }
            // Each read yields a new pen, so every symbol assigned from it holds its own instance.
            get { return new Pen(this.parameter_status.PenColor, this.parameter_status.PenWidth); }          
        }

        /// <summary>
        /// 开始角度
        /// </summary>
        [Category("饼状图")]
        [DisplayName("开始角度")]
        public float StartAngle
        {
            set { this.parameter_status.StartAngle = value; }
            get { return this.parameter_status.StartAngle; }
        }

        /// <summary>
        /// 旋转角度
        /// </summary>
        [Category("饼状图")]
        [DisplayName("旋转角度")]
        public float RotateAngle
        {
            set { this.parameter_status.RotateAngle = value; }
            get { return this.parameter_status.RotateAngle; }
        }

        /// <summary>
        /// 缩放系数
        /// </summary>
        [Category("饼状图")]
        [DisplayName("缩放系数")]
        public float K
        {
            set { this.parameter_status.K = value; }
            get { return this.parameter_status.K; }
        }

        /// <summary>
        /// 注采比
        /// </summary>
        [Category("饼状图")]
        [DisplayName("注采比")]
        public float ZCB
        {
            set { this.parameter_status.ZCB = value; }
            get { return this.parameter_status.ZCB; }
        }

        /// <summary>
        /// 比例列表
        /// </summary>
        [Category("柱状图")]
        [DisplayName("比例列表")]
        public string KListStr
        {
            set { this.parameter_status.KListStr = value; }
            get { return this.parameter_status.KListStr; }
        }
        #endregion

        /// <summary>
        /// The only constructor, so a data layer is always required; unlike the other layers here,
        /// it does not set save_to_database.
        /// </summary>
        public ShapeLayerStatusNew(ShapeManager shape_manager, string name, DataLayerStatusNew data_layer)
            : base(shape_manager, name, data_layer) { }

        /// <summary>
        /// 读取参数
        /// </summary>
        protected override void ReadParameter()
        {
            // Replaces the whole parameter object, so symbols created afterwards use the loaded
            // style.
            this.parameter_status = NewSerializeHelper<ParameterStatusNew>.Deserialize2File(ParameterFilePath);
        }

        /// <summary>
        /// 写参数
        /// </summary>
        public override void WriteParameter()
        {
            NewSerializeHelper<ParameterStatusNew>.Serialize2File(this.parameter_status, ParameterFilePath);
        }

        /// <summary>
        /// 创建之前的操作
        /// </summary>
        public override void BeforeCreateShapes()
        {
            base.BeforeCreateShapes();

            // Dragging is disabled after the base preparation on every rebuild.
            this.CanDrag = false;
        }

        /// <summary>
        /// 根据数据创建图形
        /// </summary>
        public override bool CreateShapes()
        {
            if (!base.CreateShapes()) return false;
            
            DataLayerStatusNew data_layer_status = this.data_layer as DataLayerStatusNew;
            if (data_layer_status == null) return false;
            // The well layer is looked up by name and only checked for presence. When it is
            // missing or of another type, no symbols are built and false is returned.
            ShapeLayerWell shape_well = this.shape_manager.GetShapeLayerByName("井位图") as ShapeLayerWell;
            if (shape_well == null) return false;

            foreach (KeyValuePair<string, StatusRecordNew> var in data_layer_status.StatusInfo)
            {
                // A record that throws anywhere in this block is skipped, and the loop continues
                // with the next one.
                try
                {
                    // The point is built from the well's SJX and SJY and cloned before being
                    // handed to the symbol.
                    Point point = new Point(var.Value.WellInfo.SJX, var.Value.WellInfo.SJY);
                    StatusNew status = new StatusNew(this, point.Clone(), var.Value.WellID);
                    status.ListZ = var.Value.ListZ;
                    status.Tooltip = var.Value.BZ;
                    
                    status.DrawType = this.DrawType;
                    // this.K and the bare ZCB property both read the same parameter object, so the
                    // result is K * ZCB.
                    status.K = this.K * ZCB;                            //缩放系数
                    status.StartAngle = this.StartAngle;                        //开始角度
                    status.RotateAngle = this.RotateAngle;               //旋转角度
                    status.ColorStr = this.ColorStr;                //颜色列表
                    // Each read of this.Pen creates a new pen, so symbols never share a border
                    // pen.
                    status.BorderPen = this.Pen;
                    status.KListStr = this.KListStr;                            //比例列表
                }
                catch (Exception)
                { 
                }
            }

            return true;
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="matrix"></param>
        public override void Draw(System.Drawing.Graphics graphics, TransformMatrix matrix)
        {
            // Adds nothing to the base drawing.
            base.Draw(graphics, matrix);
        }

        /// <summary>
        /// 图形属性改变
        /// </summary>
        protected override void ShapePropertyChanged(Shape shape, string property_name)
        {
            StatusNew temp_shape = shape as StatusNew;
            if (temp_shape != null)
            {
                base.ShapePropertyChanged(shape, property_name);

                // Cases match the properties' display names. K and ZCB share a case because a
                // change to either one changes the product.
                switch (property_name)
                {
                    case "绘图类型":
                        temp_shape.DrawType = this.DrawType;
                        break;
                    case "颜色列表":
                        temp_shape.ColorStr = this.ColorStr;
                        break;
                    case "画笔":
                        temp_shape.BorderPen = this.Pen;
                        break;
                    case "开始角度":
                        temp_shape.StartAngle = this.StartAngle;
                        break;
                    case "旋转角度":
                        temp_shape.RotateAngle = this.RotateAngle;
                        break;
                    case "缩放系数":
                    case "注采比":
                        // For example, K = 0.5 and ZCB = 4 set the symbol's scale to 2.
                        temp_shape.K = this.K * this.ZCB;
                        break;
                    case "比例列表":
                        temp_shape.KListStr = this.KListStr;
                        break;
                }
            }
        }

        public override string ToString()
        {
            return "ShapeLayerStatusNew";
        }
    }
}
