/*
 * Draws wells as circles and keeps a lookup from well ID to shape. CreateShapes makes one Well per
 * record of DataLayerWell at its SJX/SJY coordinates. SetDefaultProperty then styles it from a
 * ParameterWell file: radius, oil and water colours, and the remark font. Other layers, such as
 * the status layer, find these wells by name, and ShapePropertyChanged reapplies the settings when
 * they are edited. Clone and Copy produce another ShapeLayerWell that carries the same settings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;

using Utilities.Geometry;
using Utilities.Serialize;
using Utilities.Drawing;
using Utilities.Transform;

using Point = Utilities.Geometry.Point;
using SolidBrush = Utilities.Drawing.SolidBrush;
using Font = System.Drawing.Font;
using Color = System.Drawing.Color;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// R is the circle radius in map units; each well's width and height are 2 * R.
    /// </summary>
    [Serializable]
    public class ParameterWell : Parameter
    {
        public float R = 6f;
        public Color OilColor = Color.FromArgb(255, 0, 140, 0);
        public Color WaterColor = Color.FromArgb(255, 0, 0, 255);
        public Font RemarksFont = new Font("宋体", 10f);
        public Color FontColor = Color.FromArgb(255, 0, 0, 0);
    }
    [Serializable]
    public class ShapeLayerWell : ShapeLayer
    {
        [DisplayName("井圈半径")]
        [Category("ShapeLayerWell")]
        public float R
        {
            get { return parameter_well.R; }
            set { parameter_well.R = value; }
        }
        [DisplayName("油井颜色")]
        [Category("ShapeLayerWell")]
        public Color OilColor
        {
            get { return parameter_well.OilColor; }
            set { parameter_well.OilColor = value; }
        }
        [DisplayName("水井颜色")]
        [Category("ShapeLayerWell")]
        public Color WaterColor
        {
            get { return parameter_well.WaterColor; }
            set { parameter_well.WaterColor = value; }
        }
        [DisplayName("字体")]
        [Category("ShapeLayerWell")]
        public Font RemarksFont
        {
            get { return parameter_well.RemarksFont; }
            set { parameter_well.RemarksFont = value; }
        }
        [DisplayName("字体颜色")]
        [Category("ShapeLayerWell")]
        public Color FontColor
        {
            get { return parameter_well.FontColor; }
            set { parameter_well.FontColor = value; }
        }
        [Browsable(false)]
        public Dictionary<string, Shape> ShapeWellList
        {
            get { return shape_well_list; }
        }

        private ParameterWell parameter_well = new ParameterWell();
        /// <summary>
        /// Maps WellID to its Well. It is cleared in BeforeCreateShapes and filled in CreateShapes,
        /// and the ShapeWellList getter exposes the live dictionary.
        /// </summary>
        private Dictionary<string, Shape> shape_well_list = new Dictionary<string, Shape>();

        /// <summary>
        /// Used by Clone: no file, no shapes and no registration.
        /// </summary>
        public ShapeLayerWell(ShapeManager shape_manager, string name)
            : base(shape_manager, name)
        { }
        public ShapeLayerWell(ShapeManager shape_manager, string name, DataLayerWell data_layer_well)
            : base(shape_manager, name, data_layer_well)
        { }

        /// <summary>
        /// Overridden so the copy keeps the well type; the base Clone would produce a plain
        /// ShapeLayer.
        /// </summary>
        public override ShapeLayer Clone()
        {
            ShapeLayer shape_layer = new ShapeLayerWell(shape_manager, this.Name);
            shape_layer.Copy(this);
            return shape_layer;
        }
        public override void Copy(ShapeLayer other)
        {
            // Expects another ShapeLayerWell; any other layer type makes layer_well null, and the
            // base copy then fails on it.
            ShapeLayerWell layer_well = other as ShapeLayerWell;
            base.Copy(layer_well);
            this.R = layer_well.R;
            this.OilColor = layer_well.OilColor;
            this.WaterColor = layer_well.WaterColor;
            // The font is cloned so the two layers do not share one Font object, while R and the
            // colours are value copies; shape_well_list is not copied.
            this.RemarksFont = layer_well.RemarksFont.Clone() as Font;
            this.FontColor = layer_well.FontColor;
        }

        protected override void ReadParameter()
        {
            parameter_well = NewSerializeHelper<ParameterWell>.Deserialize2File(ParameterFilePath);
        }
        public override void WriteParameter()
        {
            NewSerializeHelper<ParameterWell>.Serialize2File(parameter_well, ParameterFilePath);
        }

        public override void BeforeCreateShapes()
        {
            base.BeforeCreateShapes();

            CanDrag = false;
            // Clearing the lookup here keeps it in step with the shape list that
            // base.BeforeCreateShapes just emptied.
            shape_well_list.Clear();
        }
        public override bool CreateShapes()
        {
            if (base.CreateShapes())
            {
                DataLayerWell data_layer_well = this.data_layer as DataLayerWell;
                foreach (KeyValuePair<string, WellDataRecord> item in data_layer_well.WellInfo)
                {
                    Point pt_well = new Point(item.Value.SJX, item.Value.SJY);
                    Well well = new Well(this, pt_well, item.Value.WellID);
                    well.JB = item.Value.JB;
                    well.Tooltip = item.Value.TXXX;
                    SetDefaultProperty(well);
                    // When two records share a WellID, only the first shape goes into the lookup;
                    // the later one is still constructed and styled.
                    if (!shape_well_list.ContainsKey(item.Value.WellID))
                        shape_well_list.Add(item.Value.WellID, well);
                }

                return true;
            }
            return false;
        }
        protected override void SetDefaultProperty(Shape shape)
        {
            Well well = shape as Well;
            if (well != null)
            {
                // A JB containing "水井" anywhere gets the water colour, and every other type gets
                // the oil colour. Example: R 6 gives a 12 by 12 circle.
                if (well.JB.Contains("水井"))
                    well.Brush = new SolidBrush(WaterColor);
                else
                    well.Brush = new SolidBrush(OilColor);
                well.Width = 2 * R;
                well.Height = 2 * R;
                well.Remark.FontColor = FontColor;
                // Each well gets its own Font clone, and CanDrag copies the layer flag, which
                // BeforeCreateShapes set to false.
                well.Remark.Font = RemarksFont.Clone() as Font;

                well.CanDrag = CanDrag;
            }
        }
        protected override void ShapePropertyChanged(Shape shape, string property_name)
        {
            Well well = shape as Well;
            if (well != null)
            {
                base.ShapePropertyChanged(shape, property_name);
                switch (property_name)
                {
                    case "井圈半径":
                        well.Width = 2 * R;
                        well.Height = 2 * R;
                        break;
                    case "水井颜色":
                        // Here a well takes the water colour whenever JB is not exactly "采油井", and
                        // the oil colour only when it is, whereas SetDefaultProperty tests for
                        // "水井" as a substring.
                        if (well.JB != "采油井")
                            well.Brush = new SolidBrush(WaterColor);
                        break;
                    case "油井颜色":
                        if (well.JB == "采油井")
                            well.Brush = new SolidBrush(OilColor);
                        break;
                    case "字体":
                        // Cloned per well, as in SetDefaultProperty.
                        well.Remark.Font = RemarksFont.Clone() as Font;
                        break;
                    case "字体颜色":
                        well.Remark.FontColor = FontColor;
                        break;
                }
            }
        }
        public override string ToString()
        {
            return "ShapeLayerWell";
        }
    }
}
