/*
 * Shows a well-net layer, where each record of the bound DataLayerWellNet becomes a WellNet shape
 * drawn through the record's point list with its own pen, unit, block and category. Layer-level
 * unit, block, category and pen sit in a serializable ParameterWellNet stored at
 * ParameterFilePath. ShapePropertyChanged copies a changed layer value onto the shape being edited
 * and flags that shape as edited. BeforeCreateShapes empties the shape dictionary before each
 * rebuild.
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
    /// 井网层
    /// </summary>
    [Serializable]
    public class ShapeLayerWellNet : ShapeLayer
    {
        #region 字段
        /// <summary>
        /// 井网层参数
        /// </summary>
        private ParameterWellNet parameter_well_net = new ParameterWellNet();

        /// <summary>
        /// 图形井列表
        /// </summary>
        private Dictionary<string, Shape> shape_well_list = new Dictionary<string, Shape>();
        #endregion
        #region 属性

        /// <summary>
        /// 井的单位
        /// </summary>
        [Category("井网层")]
        [DisplayName("单位")]
        public string DW
        {
            set { this.parameter_well_net.DW = value; }
            get { return this.parameter_well_net.DW; }
        }

        /// <summary>
        /// 井的区块
        /// </summary>
        [Category("井网层")]
        [DisplayName("区块")]
        public string QK
        {
            set { this.parameter_well_net.QK = value; }
            get { return this.parameter_well_net.QK; }
        }

        /// <summary>
        /// 井的分类
        /// </summary>
        [Category("井网层")]
        [DisplayName("分类")]
        public string FL
        {
            set { this.parameter_well_net.FL = value; }
            get { return this.parameter_well_net.FL; }
        }
   
        /// <summary>
        /// 画笔
        /// </summary>
        [Category("井网层")]
        [DisplayName("画笔")]
        public Pen Pen
        {
            // Passes the pen straight through to ParameterWellNet, whereas the auxiliary-line and
            // status layers keep only its colour and width.
            set { this.parameter_well_net.Pen = value; }
            get { return this.parameter_well_net.Pen; }
        }

        /// <summary>
        /// Hidden from the property grid; BeforeCreateShapes clears it.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, Shape> ShapeWellList
        {
            get { return this.shape_well_list; }
        }
        #endregion

        /// <summary>
        /// This constructor, which Clone uses, does not set SaveToDataBase; the data-bound
        /// constructor below does.
        /// </summary>
        public ShapeLayerWellNet(ShapeManager shape_manager, string name) : base(shape_manager, name) { }

        public ShapeLayerWellNet(ShapeManager shape_manager, string name, DataLayerWellNet data_layer_well)
            : base(shape_manager, name, data_layer_well)
        {
            this.SaveToDataBase = true;
        }

        public override void Copy(ShapeLayer other)
        {
            // other must be a ShapeLayerWellNet. Beyond the base state only DW, QK and FL are
            // copied, so a clone keeps its own pen.
            ShapeLayerWellNet other_well_net = other as ShapeLayerWellNet;
            base.Copy(other_well_net);
            this.DW = other_well_net.DW;
            this.QK = other_well_net.QK;
            this.FL = other_well_net.FL;
        }

        /// <summary>
        /// 读取参数
        /// </summary>
        protected override void ReadParameter()
        {
            // Replaces the parameter object with the file contents.
            this.parameter_well_net = NewSerializeHelper<ParameterWellNet>.Deserialize2File(ParameterFilePath);
        }

        /// <summary>
        /// 写参数
        /// </summary>
        public override void WriteParameter()
        {
            //参数文件流
            NewSerializeHelper<ParameterWellNet>.Serialize2File(this.parameter_well_net, ParameterFilePath);
        }

        /// <summary>
        /// 创建之前的操作
        /// </summary>
        public override void BeforeCreateShapes()
        {
            base.BeforeCreateShapes();
            // Clearing after the base step removes the shapes listed by the previous build.
            this.shape_well_list.Clear();
        }

        /// <summary>
        /// 根据数据创建图形
        /// </summary>
        public override bool CreateShapes()
        {
            if (!base.CreateShapes()) return false;

            // Used without a null check, so the bound data layer must be a DataLayerWellNet.
            DataLayerWellNet data_layer_well_net = this.data_layer as DataLayerWellNet;
            //从数据库读取井网数据
            foreach (KeyValuePair<string, DataLayerWellNet.WellNetDataRecord> var in data_layer_well_net.WellNetInfo)
            {
                // There is no per-record exception handling here, so an exception from one record
                // stops the whole build.
                WellNet well_net = new WellNet(this, var.Value.point_list, false);
                well_net.FromTable = true;
                well_net.DW = var.Value.DW;         //所属单位
                well_net.QK = var.Value.QK;         //所属区块
                well_net.FL = var.Value.FL;         //分类
                well_net.ID = var.Value.XID;        //标识
                well_net.Tooltip = var.Value.BZ;    //备注
                // Pen colour and width come from the record, and the dash style is then set on
                // that same pen.
                well_net.Pen = new Pen(var.Value.LineColor, var.Value.LineWidth);   //画笔
                well_net.Pen.DashStyle = var.Value.DashStyle;
            }

            return true;
        }

        /// <summary>
        /// 图形某属性改变
        /// </summary>
        protected override void ShapePropertyChanged(Shape shape, string property_name)
        {
            WellNet temp_shape = shape as WellNet;
            if (temp_shape != null)
            {
                base.ShapePropertyChanged(shape, property_name);

                // Matched against display names. Every WellNet passed in is flagged edited,
                // whether or not its name matches a case.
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
                       // Each shape gets a clone of the layer's pen, not the layer's own instance.
                       temp_shape.Pen = this.Pen.Clone();
                        break;
                }
                //设置修改标识
                temp_shape.Edited = true;
            }
        }

        public override ShapeLayer Clone()
        {
            // The clone is built without a data layer and then filled by Copy.
            ShapeLayer return_shape_layer = new ShapeLayerWellNet(shape_manager, this.Name);
            return_shape_layer.Copy(this);
            return return_shape_layer;
        }

        public override string ToString()
        {
            return "ShapeLayerWellNet";
        }
    }
}
