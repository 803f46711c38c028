/*
 * Shows a layer of background images, where each record of the bound DataLayerBackGround becomes
 * one BackGroundImage placed in the rectangle spanned by its two corner points. Unit, block and
 * node-name settings sit in a serializable ParameterBackGround, which ReadParameter and
 * WriteParameter load from and store to ParameterFilePath. Clone rebuilds a layer through Copy.
 * Dragging is turned off before each rebuild, and any property change on an image marks it edited.
 */
namespace VELVEMEX.ShapeFramework
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Utilities.Geometry;
    using Utilities.Serialize;
    using Utilities.Transform;

    /// <summary>
    /// 参数
    /// </summary>
    [Serializable]
    public class ParameterBackGround : Parameter
    {
        public string DW = "示例单位";                     //所属单位
        public string QK = "示例区块";                     //所属区块
        public string JDMC = "井网图";
    }

    /// <summary>
    /// 背景层
    /// </summary>
    [Serializable]
    public class ShapeLayerBackGround : ShapeLayer
    {
        #region 字段
        /// <summary>
        /// 背景层参数
        /// </summary>
        private ParameterBackGround parameter_back_ground = new ParameterBackGround();
        #endregion
        #region 属性
        /// <summary>
        /// 所属单位
        /// </summary>
        [Category("背景层")]
        [DisplayName("单位")]
        public string DW
        {
            set { this.parameter_back_ground.DW = value; }
            get { return this.parameter_back_ground.DW; }
        }

        /// <summary>
        /// 所属区块
        /// </summary>
        [Category("背景层")]
        [DisplayName("区块")]
        public string QK
        {
            set { this.parameter_back_ground.QK = value; }
            get { return this.parameter_back_ground.QK; }
        }

        /// <summary>
        /// 节点名称
        /// </summary>
        [Category("背景层")]
        [DisplayName("节点名称")]
        public string JDMC
        {
            set { this.parameter_back_ground.JDMC = value; }
            get { return this.parameter_back_ground.JDMC; }
        }
        #endregion

        public ShapeLayerBackGround(ShapeManager shape_manager, string name) : base(shape_manager, name) 
        {
            // Both constructors set the save_to_database flag.
            this.save_to_database = true;
        }

        public ShapeLayerBackGround(ShapeManager shape_manager, string name, DataLayerBackGround data_layer)
            : base(shape_manager, name, data_layer)
        {
            this.save_to_database = true;
        }

        /// <summary>
        /// 创建之前的操作
        /// </summary>
        public override void BeforeCreateShapes()
        {
            base.BeforeCreateShapes();

            // Disables dragging each time shapes are about to be rebuilt, after the base
            // preparation has run.
            this.CanDrag = false;
        }

        /// <summary>
        /// 根据数据创建图形
        /// </summary>
        public override bool CreateShapes()
        {
            if (!base.CreateShapes()) return false;

            DataLayerBackGround data_layer_back_ground = this.data_layer as DataLayerBackGround;
            // A missing or differently typed data layer ends the build with false.
            if (data_layer_back_ground == null) return false;

            foreach (KeyValuePair<string, BackGroundRecord> var in data_layer_back_ground.BackGroundInfo)
            {
                // The image rectangle is derived from the record's stored left-top and
                // right-bottom points.
                Rectangle rt = Rectangle.FromDiagonalPoint(var.Value.LeftTopPoint, var.Value.RightBottomPoint);
                BackGroundImage temp_image = new BackGroundImage(this, rt, var.Value.PictureName);
                // XH becomes the image ID, and FromTable marks the image as created from the data
                // records.
                temp_image.ID = var.Value.XH;
                temp_image.FromTable = true;
            }
            return true;
        }

        /// <summary>
        /// 图形某属性改变
        /// </summary>
        protected override void ShapePropertyChanged(Shape shape, string property_name)
        {
            BackGroundImage temp_shape = shape as BackGroundImage;
            if (temp_shape != null)
            {
                // Shapes of other types are ignored. For images, the base handler runs first and
                // the image is then flagged as edited.
                base.ShapePropertyChanged(shape, property_name);
                //设置修改标识
                temp_shape.Edited = true;
            }
        }

        public override ShapeLayer Clone()
        {
            // The clone starts without a data layer and takes the base state plus DW, QK and JDMC
            // from this layer through Copy.
            ShapeLayer return_shape_layer = new ShapeLayerBackGround(shape_manager, this.Name);
            return_shape_layer.Copy(this);
            return return_shape_layer;
        }

        public override void Copy(ShapeLayer other)
        {
            // other must be a ShapeLayerBackGround, because any other type makes the cast null.
            ShapeLayerBackGround other_layer = other as ShapeLayerBackGround;
            base.Copy(other_layer);
            this.DW = other_layer.DW;
            this.QK = other_layer.QK;
            this.JDMC = other_layer.JDMC;
        }

        /// <summary>
        /// 读取参数
        /// </summary>
        protected override void ReadParameter()
        {
            // Replaces the parameter object wholesale with the file contents.
            this.parameter_back_ground = NewSerializeHelper<ParameterBackGround>.Deserialize2File(ParameterFilePath);
        }

        /// <summary>
        /// 写参数
        /// </summary>
        public override void WriteParameter()
        {
            NewSerializeHelper<ParameterBackGround>.Serialize2File(this.parameter_back_ground, ParameterFilePath);
        }

        public override string ToString()
        {
            return "ShapeLayerBackGround";
        }
    }
}
