/*
 * Draws production status as pairs of pie shapes attached to wells. CreateShapes reads each status
 * record from DataLayerStatus and finds the matching Well in the layer named "井位图". For each match
 * it adds a water and an oil Status shape centred on the well, both sized by the record's YL
 * divided by the layer's K. Layer settings live in a ParameterStatus file, and
 * ShapePropertyChanged applies edits of K, the two colours and the pen to existing Status shapes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;

using Utilities.Drawing;
using Utilities.Geometry;
using Utilities.Serialize;

using Point = Utilities.Geometry.Point;
using Pen = Utilities.Drawing.Pen;
using SolidBrush = Utilities.Drawing.SolidBrush;
using Color = System.Drawing.Color;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// Serialised settings for the status layer; K is the divisor that turns a record's YL into a
    /// radius.
    /// </summary>
    [Serializable]
    public class ParameterStatus : Parameter
    {
        public float StartAngle = 0;
        public float EndAngle = 360;
        public float K = 6;
        public Color OilColor = Color.FromArgb(255, 0, 255, 0);
        public Color WaterColor = Color.FromArgb(255, 0, 0, 255);

        public Utilities.Drawing.Pen Pen = new Utilities.Drawing.Pen(System.Drawing.Color.Empty, 1);
    }
    [Serializable]
    public class ShapeLayerStatus : ShapeLayer
    {
        [DisplayName("开始角度")]
        [Category("ShapeLayerStatus")]
        public float StartAngle
        {
            get { return parameter_status.StartAngle; }
            set { parameter_status.StartAngle = value; }
        }
        [DisplayName("结束角度")]
        [Category("ShapeLayerStatus")]
        public float EndAngle
        {
            get { return parameter_status.EndAngle; }
            set { parameter_status.EndAngle = value; }
        }
        [DisplayName("注采比")]
        [Category("ShapeLayerStatus")]
        public float K
        {
            get { return parameter_status.K; }
            set { parameter_status.K = value; }
        }
        [DisplayName("油的颜色")]
        [Category("ShapeLayerStatus")]
        public Color OilColor
        {
            get { return parameter_status.OilColor; }
            set { parameter_status.OilColor = value; }
        }
        [DisplayName("水的颜色")]
        [Category("ShapeLayerStatus")]
        public Color WaterColor
        {
            get { return parameter_status.WaterColor; }
            set { parameter_status.WaterColor = value; }
        }
        [DisplayName("画笔")]
        [Category("ShapeLayerStatus")]
        public Pen Pen
        {
            get { return parameter_status.Pen; }
            set { parameter_status.Pen = value; }
        }

        /// <summary>
        /// Replaced from the file by ReadParameter during the base constructor; every property
        /// above reads and writes it.
        /// </summary>
        private ParameterStatus parameter_status = new ParameterStatus();

        public ShapeLayerStatus(ShapeManager shape_manager, string name, DataLayerStatus data_layer)
            : base(shape_manager, name, data_layer)
        { }

        protected override void ReadParameter()
        {
            parameter_status = NewSerializeHelper<ParameterStatus>.Deserialize2File(ParameterFilePath);
        }
        public override void WriteParameter()
        {
            NewSerializeHelper<ParameterStatus>.Serialize2File(parameter_status, ParameterFilePath);
        }

        public override void BeforeCreateShapes()
        {
            base.BeforeCreateShapes();
            CanDrag = false;
        }
        public override bool CreateShapes()
        {
            // base.CreateShapes fails only when no data layer is set.
            if (base.CreateShapes())
            {
                DataLayerStatus data_layer_status = this.data_layer as DataLayerStatus;
                if (data_layer_status == null)
                    return false;
                // Without the well layer nothing is built and false is returned; once the layer
                // exists the result is true even if every record is skipped.
                ShapeLayerWell shape_layer_well = shape_manager.GetShapeLayerByName("井位图") as ShapeLayerWell;
                if (shape_layer_well != null)
                {
                    foreach (KeyValuePair<string, StatusRecord> item in data_layer_status.StatusInfo)
                    {
                        Point pt_well = new Point(item.Value.WellInfo.SJX, item.Value.WellInfo.SJY);
                        // Radius in map units: YL 30 with K 6 gives r = 5 and a 10 by 10 pie,
                        // while YL 5 gives r of about 0.83, which is below 1, so that record gets
                        // no shapes.
                        double r = item.Value.YL / this.K;
                        if (r < 1)
                            continue;

                        // Records whose WellID has no Well on the well layer are skipped.
                        Well well = shape_layer_well.GetShapeByName(item.Value.WellID) as Well;
                        if (well != null){   
                            //油水

                            Status status_water = new Status(this, pt_well.Clone(), item.Value.WellID + "_水");
                            // Each pie gets its own copy of the centre point. Its angles and
                            // colour come from the record, not the layer settings, and the _水 and
                            // _油 name suffixes are what ShapePropertyChanged uses to choose which
                            // colour applies.
                            status_water.StartAngle = item.Value.WaterStartAngle;
                            status_water.RotateAngle = item.Value.WaterRotateAngle;
                            status_water.Width = 2 * r;
                            status_water.Height = 2 * r;
                            status_water.K = this.K;
                            status_water.Brush = new SolidBrush(item.Value.ColorWater);
                            // The pie is both listed in the well's Childrens and given the well as
                            // Parent.
                            well.Childrens.Add(status_water);
                            status_water.Parent = well;

                            Status status_oil = new Status(this, pt_well.Clone(), item.Value.WellID + "_油");
                            status_oil.StartAngle = item.Value.OilStartAngle;
                            status_oil.RotateAngle = item.Value.OilRotateAngle;
                            status_oil.Width = 2 * r;
                            status_oil.Height = 2 * r;
                            status_oil.K = this.K;
                            status_oil.Brush = new SolidBrush(item.Value.ColorOil);
                            well.Childrens.Add(status_oil);
                            status_oil.Parent = well;
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        protected override void ShapePropertyChanged(Shape shape, string property_name)
        {
            // Only Status shapes are touched; other shape types on this layer ignore every
            // property change, including CanEdit and CanDrag.
            Status status = shape as Status;
            if (status != null)
            {
                base.ShapePropertyChanged(shape, property_name);
                switch (property_name)
                {
                    // Angle edits change no shapes here and reach disk only through WriteParameter
                    // in PropertyChanged.
                    case "开始角度":
                    case "结束角度":
                        break;
                    case "注采比":
                        // Rescales from the shape's old K to the new one, matching r = YL / K:
                        // width 10 at K 6 becomes 10 * 6 / 3 = 20 when K changes to 3. status.K is
                        // updated last so both dimensions use the old value, and the next change
                        // starts from the new one.
                        status.Width = status.Width * status.K / this.K;
                        status.Height = status.Height * status.K / this.K;
                        status.K = this.K;
                        break;
                    case "油的颜色":
                        // Which pie gets the colour is decided by the name suffix given in
                        // CreateShapes.
                        if (status.Name.Contains("_油"))
                            status.Brush = new SolidBrush(OilColor);
                        break;
                    case "水的颜色":
                        if (status.Name.Contains("_水"))
                            status.Brush = new SolidBrush(WaterColor);
                        break;
                    case "画笔":
                        // Every Status shape receives the layer's pen through the same property
                        // value.
                        status.BorderPen = this.Pen;
                        break;
                }
            }
        }
        public override string ToString()
        {
            return "ShapeLayerStatus";
        }
    }
}
