/*
 * Text annotation loaded from one table row and drawn centred on its map-coordinate control point
 * at the stored angle, with its bounds taken from the measured text size.
 */
using System;
using System.Data;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 文字批注：一行“文字批注”表（PZ 文字, ZB 坐标 "x, y", ZTMC 字体, ZTDX 字号, ZTYS 颜色, JD 角度）
    /// </summary>
    [Serializable]
    class ShapeText : ShapeBase
    {
        /// <summary> 批注文字 </summary>
        private string _Text = "";
        /// <summary> 旋转角度（度，顺时针） </summary>
        private float _Angle = 0;

        public ShapeText(ContainerBase CB)
        {
            Container = CB;
        }

        /// <summary>
        /// 从数据行读文字、位置（物理坐标）、字体、颜色和角度
        /// </summary>
        public void FromDataRow(DataRow row)
        {
            _Text = row["PZ"].ToString();
            ShapeName = _Text;
            // Separators are spaces, commas, newlines and tabs, so "12.5, 30" yields two parts;
            // with fewer than two parts, ControlPoint keeps its previous value.
            string[] xy = row["ZB"].ToString().Split(new char[] { ' ', ',', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (xy.Length >= 2)
            {
                ControlPoint = new PointF(GlobleManager.MyStringToFloat(xy[0], 0), GlobleManager.MyStringToFloat(xy[1], 0));
            }
            // Passes 9 as the fallback argument for the size; the coordinates and angle pass 0.
            Font = new Font(row["ZTMC"].ToString(), GlobleManager.MyStringToFloat(row["ZTDX"].ToString(), 9));
            FontColor = GlobleManager.ToColor(row["ZTYS"].ToString());
            _Angle = GlobleManager.MyStringToFloat(row["JD"].ToString(), 0);
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            // 文字以控制点（物理坐标）为中心绘制
            PointF p = new PointF(ControlPoint.X, ControlPoint.Y);
            GlobleManager.shape_manager.Physics_to_Logic(ref p);
            OwnerTextHandler.DrawText(Graphic, _Text, Font, FontColor, p, _Angle);
            RectangleF r = OwnerTextHandler.MeasureText(Graphic, _Text, Font, p);
            // The bounds are centred on the converted point, matching the centred drawing.
            RectangleSource = new RectangleF(p.X - r.Width / 2, p.Y - r.Height / 2, r.Width, r.Height);
            base.Repaint(Graphic);
        }
    }
}
