/*
 * Creates one Text shape per record of the bound DataLayerText, using the record's text, font,
 * colour, angle and point, and stores the record id in XH.
 */
namespace VELVEMEX.ShapeFramework
{
    using Utilities.Geometry;

    public class ShapeLayerText : ShapeLayer
    {
        public ShapeLayerText(ShapeManager shape_manager, string name, DataLayerText data_layer)
            : base(shape_manager, name, data_layer) 
        {
            save_to_database = true;
        }

        public override bool CreateShapes()
        {
            if (base.CreateShapes())
            {
                DataLayerText data_layer_text = this.data_layer as DataLayerText;
                foreach (int id in data_layer_text.TextInfo.Keys)
                {
                    TextRecord record = data_layer_text.TextInfo[id];
                    Text text = new Text(this, record.text, record.font, record.font_color, record.angle, record.point);
                    text.FromTable = true;
                    text.XH = record.id;
                }
            }
            // Returns false on every path, even after shapes have been created.
            return false;
        }

        public override string ToString()
        {
            return "ShapeLayerText";
        }
    }
}
