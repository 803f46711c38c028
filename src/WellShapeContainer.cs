/*
 * Builds the well map. For each table row whose 井号 value has an entry in WellsDataArray, it places
 * a well shape at that record's SJX/SJY position, along with a label and an animated icon. It then
 * adds a red two-point polygon for each record that has a second position. Wells are typed
 * ECLIPSE, which is how selection here and the well-net container find them. Repaint reapplies
 * fill bitmaps, dragging and label visibility from the shared public settings each time it runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 井位图
    /// </summary>
    [Serializable()]
    class WellShapeContainer : ContainerBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="GraphicType">井位类型</param>
        public WellShapeContainer(string GraphicType)
        {
            this.GraphicType = GraphicType;
            // When the data source check fails, no shapes are created.
            if (!VerifyDataSource(GraphicType))
            {
                return;
            }
            DoConversion();
            CreateWellShapes();
            CreateWellBody();
        }

        public void DoConversion()
        {
        }

        /// <summary>
        /// 创建井图形。
        /// </summary>
        private void CreateWellShapes()
        {
            PubSetParams = GlobleManager.shape_manager.AllParamsSet.PublicSetParams;
            int maxcount = DataTable.Rows.Count;
            for (int i = 0; i < maxcount; i++)
            {
                string JH = DataTable.Rows[i]["井号"].ToString();
                if (!WellsDataArray.ContainsKey(JH))
                    continue;
                PointF ControlPoint = new PointF(WellsDataArray[JH].SJX, WellsDataArray[JH].SJY);
                ShapeWell well = new ShapeWell(this, GlobleManager.shape_manager.canvas.graphics, ControlPoint);
                well.JB = WellsDataArray[JH].JB;
                well.HintRemarks = WellsDataArray[JH].TXXX;
                well.ShapeName = JH;
                well.ShapeType = ShapeTypes.ECLIPSE;
                well.CanDrag = PubSetParams.CanDrag;
                if (WellsDataArray.ContainsKey(JH))
                {
                    // The fill colour is looked up by the record's JB value in the shared default
                    // colours and falls back to black.
                    if (PubSetParams.DefaultColor.ContainsKey(WellsDataArray[JH].JB))
                    {
                        well.BrushColor = GlobleManager.ToColor(PubSetParams.DefaultColor[WellsDataArray[JH].JB]);
                    }
                    else
                    {
                        well.BrushColor = Color.Black;
                    }

                    Bitmap image = null;
                    string picpath = Application.StartupPath + @"\image\VELVEMEX\图例\" + WellsDataArray[JH].TBM;//图标
                    if (System.IO.File.Exists(picpath))
                    {
                        image = new Bitmap(picpath);
                    }

                    // The label is offset vertically by half the icon width, or by 5 when no icon
                    // file exists. A 32-pixel icon gives 16, and because of integer division a
                    // 33-pixel icon also gives 16.
                    float shift = 5;
                    ShapeRemarks newShapeRemarks = new ShapeRemarks(this, well.Graphic, well.ControlPoint, JH);
                    if (image != null)
                    {
                        shift = image.Width / 2;
                    }
                    newShapeRemarks.OffsetPointF = new PointF(0, shift);
                    newShapeRemarks.StringFormat = 8;
                    newShapeRemarks.IsShowLinkLine = false;
                    newShapeRemarks.CanDrag = true;
                    well.WellRemarks = newShapeRemarks;
                    
                    // The animator receives the icon path even when the file was not found. The
                    // well, its label and its animator are added in that order, and the well keeps
                    // references to the other two.
                    ShapeAnimator well_gif = new ShapeAnimator(this, GlobleManager.shape_manager.canvas.graphics, ControlPoint, picpath);
                    well_gif.HintRemarks = WellsDataArray[JH].TXXX;
                    well_gif.CanDrag = PubSetParams.CanDrag;
                    well.ShapeAnimator = well_gif;
                    ShapeControl.AddShapeList(well);
                    ShapeControl.AddShapeList(newShapeRemarks);
                    ShapeControl.AddShapeList(well_gif);
                }
            }
        }

        /// <summary>
        /// 创建井筒图形
        /// </summary>
        private void CreateWellBody()
        {
            foreach (WellsDataRecord r in WellsDataArray.Values)
            {
                // Records with a zero SJX2 or SJY2 have no second position and get no polygon.
                // Each other record gets one running from (SJX, SJY) to (SJX2, SJY2).
                if (r.SJX2 == 0 || r.SJY2 == 0)
                    continue;
                ShapePolygon polygon = new ShapePolygon(this);
                polygon.PenColor = Color.Red;
                polygon.PenWidth = 3;
                polygon.BrushColor = Color.Black;
                polygon.AddPoint(new PointF(r.SJX, r.SJY));
                polygon.AddPoint(new PointF(r.SJX2, r.SJY2));
                ShapeControl.AddShapeList(polygon);
            }
        }

        /// <summary>
        /// 选择指定矩形区域的所有井图形
        /// </summary>
        public bool SelectWellShapes(RectangleF rect)
        {
            // Every shape is deselected first, so shapes outside rect end up cleared. An ellipse
            // is selected when its control point, converted to logical coordinates and truncated
            // to integers, lies inside rect. Returns true when at least one shape was selected.
            bool selected_flag = false;
            for (int i=0;i<ShapeControl.ShapeList.Count;i++)
            {
                ShapeBase ele = ShapeControl.ShapeList[i];
                ele.IsSelected = false;
                if (ele.ShapeType == ShapeTypes.ECLIPSE)
                {
                    PointF p;
                    p = ele.ControlPoint;
                    PointF controlpoint = new PointF(p.X, ele.ControlPoint.Y);
                    GlobleManager.shape_manager.Physics_to_Logic(ref controlpoint);
                    if (rect.Contains((int)controlpoint.X, (int)controlpoint.Y))
                    {
                        ele.IsSelected = true;
                        selected_flag = true;
                    }
                }
            }
            return selected_flag;
        }

        /// <summary>
        /// 重绘所有图形对象
        /// </summary>
        public override void Repaint()
        {
            PubSetParams = GlobleManager.shape_manager.AllParamsSet.PublicSetParams;
            for (int i = 0; i < ShapeControl.ShapeList.Count; i++)
            {
                ShapeWell w = ShapeControl.ShapeList[i] as ShapeWell;
                if (w != null)
                {
                    // 采油井 and 生产井 both get Bitmap_oilWell. Any other JB value keeps its current
                    // fill bitmap.
                    switch (w.JB)
                    {
                        case "采油井":
                            w.FillBitmap = PubSetParams.Bitmap_oilWell;
                            break;
                        case "生产井":
                            w.FillBitmap = PubSetParams.Bitmap_oilWell;
                            break;
                        case "观察井":
                            w.FillBitmap = PubSetParams.Bitmap_waterWell;
                            break;
                        case "注气井":
                            w.FillBitmap = PubSetParams.Bitmap_gasWell;
                            break;
                        case "注水井":
                            w.FillBitmap = PubSetParams.Bitmap_ZSWell;
                            break;

                    }
                    w.CanDrag = PubSetParams.CanDrag;
                    w.IsShowText = PubSetParams.IsShowRemarks;
                }
            }
            base.Repaint();
        }
    }
}
