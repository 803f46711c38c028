/*
 * Places warning icons at well positions. CreateShapes makes one Warning per record of
 * DataLayerWarning, named by well ID and using the record's picture. When a record opts out of the
 * default size, the warning also takes the record's width and height. Layer-level size settings in
 * a ParameterWarning file are pushed to existing warnings by ShapePropertyChanged, and visibility
 * at creation follows IsShowOnCreate.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Utilities.Serialize;
using Utilities.Geometry;
using Utilities.Transform;

using Point = Utilities.Geometry.Point;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// PictureWidth and PictureHeight apply to warnings only when UseDefaultSize is false.
    /// </summary>
    [Serializable]
    public class ParameterWarning : Parameter
    {
        public bool UseDefaultSize = true;
        public float PictureWidth = 16;
        public float PictureHeight = 16;
    }
    [Serializable]
    public class ShapeLayerWarning : ShapeLayer
    {
        [DisplayName("创建时显示")]
        [Category("ShapeLayerWarning")]
        public bool IsShowOnCreate
        {
            get { return parameter_warning.IsShowOnCreat; }
            set { parameter_warning.IsShowOnCreat = value; }
        }
        [DisplayName("使用默认大小")]
        [Category("ShapeLayerWarning")]
        public bool UseDefaultSize
        {
            get { return parameter_warning.UseDefaultSize; }
            set { parameter_warning.UseDefaultSize = value; }
        }
        [DisplayName("图标宽度")]
        [Category("ShapeLayerWarning")]
        public float PictureWidth
        {
            get { return parameter_warning.PictureWidth; }
            set { parameter_warning.PictureWidth = value; }
        }
        [DisplayName("图标高度")]
        [Category("ShapeLayerWarning")]
        public float PictureHeight
        {
            get { return parameter_warning.PictureHeight; }
            set { parameter_warning.PictureHeight = value; }
        }

        [Browsable(false)]
        public Dictionary<string, Bitmap> PictureList
        {
            get { return picture_list; }
            set { picture_list = value; }
        }

        private ParameterWarning parameter_warning = new ParameterWarning();

        /// <summary>
        /// Bitmap dictionary keyed by string, exposed through PictureList and hidden from the
        /// property grid.
        /// </summary>
        private Dictionary<string, Bitmap> picture_list = new Dictionary<string, Bitmap>();

        public ShapeLayerWarning(ShapeManager shape_manager, string name, DataLayerWarning data_layer)
            : base(shape_manager, name, data_layer)
        {
            // Runs after the base constructor has already registered the layer, so the layer is in
            // the manager before it is moved to position 0.
            shape_manager.MoveShapeLayer(0, this);
        }

        protected override void ReadParameter()
        {
            parameter_warning = NewSerializeHelper<ParameterWarning>.Deserialize2File(ParameterFilePath);
        }
        public override void WriteParameter()
        {
            NewSerializeHelper<ParameterWarning>.Serialize2File(parameter_warning, ParameterFilePath);
        }

        public override void BeforeCreateShapes()
        {
            base.BeforeCreateShapes();
            CanDrag = false;
            // Set before CreateShapes so each new warning can copy the layer's visibility.
            Visible = IsShowOnCreate;
        }
        public override bool CreateShapes()
        {
            if (base.CreateShapes())
            {
                DataLayerWarning data_layer_warning = this.data_layer as DataLayerWarning;
                if (data_layer_warning == null)
                    return false;

                // The size override here uses each record's own UseDefaultSize, not the layer
                // setting.
                foreach (KeyValuePair<string, WarningRecord> item in data_layer_warning.WarningInfo)
                {
                    Point pt_well = new Point(item.Value.WellInfo.SJX, item.Value.WellInfo.SJY);
                    Warning warning = new Warning(this, pt_well, item.Value.WellID, item.Value.PictureName);
                    if (!item.Value.UseDefaultSize)
                    {
                        warning.Width = item.Value.Width;
                        warning.Height = item.Value.Height;
                    }
                    warning.Visible = Visible;
                }   
            }
            // The base constructor ignores this result.
            return false;
        }
        protected override void ShapePropertyChanged(Shape shape, string property_name)
        {
            Warning warning = shape as Warning;
            if (warning != null)
            {
                base.ShapePropertyChanged(shape, property_name);
                switch (property_name)
                {
                    // The three size settings share one path. The layer's flag is copied to the
                    // warning, and the layer's width and height are applied only when the flag is
                    // false; turning it back on leaves the current width and height as they are.
                    case "使用默认大小":
                    case "图标宽度":
                    case "图标高度":
                        warning.UseDefaultSize = UseDefaultSize;
                        if (!UseDefaultSize)
                        {
                            warning.Width = PictureWidth;
                            warning.Height = PictureHeight;
                        }
                        break;
                }
            }
        }
        public override string ToString()
        {
            return "ShapeLayerWarning";
        }
    }
}
