/*
 * Legend pictures read from a table. Each row whose picture file can be found is loaded as a
 * bitmap with its map-coordinate rectangle. Repaint converts each rectangle to screen space, draws
 * the picture there and records the union of the drawn areas as the shape's bounds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 图例：“图例”表每行一张图片（TPMC 图片名, ZXJX/ZXJY 左下角, YSJX/YSJY 右上角，物理坐标）
    /// </summary>
    [Serializable]
    class ShapeLegends : ShapeBase
    {
        /// <summary>
        /// Kept index-aligned with _Rectangles because both are appended together for each row.
        /// </summary>
        private List<Bitmap> _Pictures = new List<Bitmap>();
        private List<RectangleF> _Rectangles = new List<RectangleF>();

        public ShapeLegends(ContainerBase CB)
        {
            Container = CB;
            ShapeName = "ShapeLegends";
        }

        /// <summary>
        /// 读图例表；图片名不是已有文件时到 image\VELVEMEX\图例\ 下找，找不到的行不画
        /// </summary>
        public void FromDataTable(DataTable table)
        {
            if (table == null)
            {
                return;
            }
            // Rows are appended to whatever the lists already hold.
            foreach (DataRow row in table.Rows)
            {
                string picname = row["TPMC"].ToString().Trim();
                if (!File.Exists(picname))
                {
                    // A name that is not an existing path is retried under the legend folder of
                    // the startup path.
                    picname = Application.StartupPath + @"\image\VELVEMEX\图例\" + picname;
                }
                if (!File.Exists(picname))
                {
                    continue;
                }
                float left = GlobleManager.MyStringToFloat(row["ZXJX"].ToString(), 0);
                float bottom = GlobleManager.MyStringToFloat(row["ZXJY"].ToString(), 0);
                float right = GlobleManager.MyStringToFloat(row["YSJX"].ToString(), 0);
                float top = GlobleManager.MyStringToFloat(row["YSJY"].ToString(), 0);
                _Pictures.Add((Bitmap)Image.FromStream(File.OpenRead(picname)));
                // Built with the lower-left Y as Top and the upper-right Y as Bottom, so
                // Left/Bottom is the map's upper-left corner and Right/Top its lower-right.
                _Rectangles.Add(RectangleF.FromLTRB(left, bottom, right, top));
            }
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            RectangleF border = RectangleF.Empty;
            for (int i = 0; i < _Pictures.Count; i++)
            {
                // 左上角和右下角转成逻辑坐标后画图片
                PointF[] corners = new PointF[] { new PointF(_Rectangles[i].Left, _Rectangles[i].Bottom), new PointF(_Rectangles[i].Right, _Rectangles[i].Top) };
                GlobleManager.shape_manager.Physics_to_Logic(corners);
                // Min and max rebuild a positive-size rectangle whichever way the conversion flips
                // Y.
                RectangleF r = RectangleF.FromLTRB(Math.Min(corners[0].X, corners[1].X), Math.Min(corners[0].Y, corners[1].Y),
                    Math.Max(corners[0].X, corners[1].X), Math.Max(corners[0].Y, corners[1].Y));
                Graphic.DrawImage(_Pictures[i], r);
                border = border.IsEmpty ? r : RectangleF.Union(border, r);
            }
            // Stays empty when no picture was drawn.
            RectangleSource = border;
            base.Repaint(Graphic);
        }
    }
}
