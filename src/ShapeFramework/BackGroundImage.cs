/*
 * Draws a picture stretched over a rectangle whose corners are control points 0 (left-top) and 1
 * (right-bottom), and keeps that picture in step with a row of the layer's DataTable keyed by the
 * XH column. Setting PictureName loads the file into Image, and the Image setter also builds the
 * vertically flipped copy that Draw paints. SaveToDatabase either rewrites the matching row, when
 * the name or a corner differs from the cached BackGroundRecord, or appends a new row and from
 * then on treats the picture as coming from the table. BeforeDelete removes that row.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using Utilities.Transform;
using Utilities.Geometry;
using System.Data;
using System.ComponentModel;
using Rectangle = Utilities.Geometry.Rectangle;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// BackGroundImage 定义了地质图上绘制的背景图片，图片位置由左上角和右下角两个控制点确定。
    /// </summary>
    [Serializable]
    public class BackGroundImage : Shape
    {
        private Image image = null;
        private Image flip_image=null;

        public Image Image
        {
            get
            {
                return image;
            }
            // Every assignment rebuilds flip_image from a clone, so the two always show the same
            // picture; Rotate180FlipX taken together amounts to a top-to-bottom flip.
            set
            {
                image = value;
                //修改量版图的上下反转
                flip_image = image.Clone() as Image;
                flip_image.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
        }

        /// <summary>
        /// 图片的文件路径
        /// </summary>
        private string picture_name =  System.Windows.Forms.Application.StartupPath + "\\image\\VELVEMEX\\map.jpg";

        /// <summary>
        /// True once the picture has a row in the data table. SaveToDatabase sets it after
        /// appending a row. It decides whether saving updates a row or appends one, and whether
        /// deleting removes a row.
        /// </summary>
        private bool fromtable=false;

        [Browsable(false)]
        public bool FromTable
        {
            get
            {
                return fromtable;
            }
            set
            {
                fromtable = value;
            }
        }

        public string PictureName
        {
            get
            {
                string name = picture_name;
                // Keeps only the text after the last backslash, so a stored path ending in
                // \image\map.jpg yields map.jpg; a name with no backslash comes back whole.
                name = name.Remove(0, name.LastIndexOf("\\") + 1);
                return name;
            }
            set
            {
                //由于前面的Item部分丢弃，所以文件名前面自动添加一截
                picture_name = shape_layer.ShapeManager.Manager.SelectorInfo.Image + value;
                if (System.IO.File.Exists(picture_name))
                {
                    try
                    {
                        if (picture_name.ToUpper().EndsWith(".EMF") || picture_name.ToUpper().EndsWith(".WMF"))
                        {
                            this.Image.Dispose();
                        }
                        else
                        {
                            if (this.Image != null)
                            {
                                this.Image.Dispose();
                            }
                            Image image = (Bitmap)Image.FromFile(picture_name);
                            this.Image = image;
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// BackGroundImage 构造函数
        /// </summary>
        /// <param name="shape_layer">所在的图层</param>
        /// <param name="rect">图片所占的矩形区域</param>
        /// <param name="text">图片名称</param>
        public BackGroundImage(ShapeLayer shape_layer, Rectangle rect, string text)
            : base(shape_layer, null, text)
        {
            // Runs after the base constructor has already added this shape to the layer. The two
            // corners are then put in as entries 0 and 1, the order that SaveToDatabase and
            // ToDataRow rely on.
            PictureName = text;
            this.Clear();
            this.Add(rect.LeftTop);
            this.Add(rect.RightBottom);
            // Draw paints into this field directly, so the picture fills rect exactly until a
            // control-point change makes BorderRectangle recompute it, inflated by the
            // control-point size.
            this.border_rectangle = rect.Clone();
        }

         /// <summary>
        /// Draw 用于绘制上下翻转后的背景图片。
        /// </summary>
        /// <param name="graphics">Graphics类型，用于绘制图像</param>
        /// <param name="matrix">变换矩阵</param>
        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            if (!visible) 
                return;
            if(flip_image == null)
                return;
            // Sets the clip region; AfterDraw clears it, so the two must bracket the drawing.
            this.BeforeDraw(graphics, matrix);

            graphics.Transform = matrix.matrix;

            graphics.DrawImage(flip_image, this.border_rectangle.ToRectangleF());

            graphics.ResetTransform();
            
            this.AfterDraw(graphics, matrix);

        }

        protected override void BeforeDelete()
        {
            if (shape_layer.DataLayer != null)
            {
                //数据集
                System.Data.DataTable data_table = shape_layer.DataLayer.DataTable;
                if (data_table == null)
                    return;
                if (fromtable)
                {
                    // Rows are matched by XH = ID, so ID must hold the XH that SaveToDatabase
                    // assigned; only the first match is deleted.
                    DataRow[] rows = data_table.Select("XH = " + this.ID.ToString());
                    if (rows.Length > 0)//有与ID对应的行
                    {
                        rows[0].Delete();
                    }
                }
            }
            base.BeforeDelete();
        }
        public override void SaveToDatabase()
        {
            DataTable table = shape_layer.DataLayer.DataTable;
            if (table == null) return;

            if (fromtable)
            {
                BackGroundRecord record = (shape_layer.DataLayer as DataLayerBackGround).BackGroundInfo[ID.ToString()];

                // The row is rewritten only when the picture name or either corner, compared
                // through Equals, differs from the cached record.
                bool edited = ((this.PictureName != record.PictureName) ||
                     (!this[0].Equals(record.LeftTopPoint)) ||
                     (!this[1].Equals(record.RightBottomPoint)));

                if (edited)
                {
                    DataRow[] rows = table.Select("XH = " + this.ID.ToString());
                    if (rows.Length > 0)//有与ID对应的行
                    {
                        rows[0].BeginEdit();
                        ToDataRow(table, rows[0], true);
                        rows[0].EndEdit();
                    }
                }
            }
            else
            {
                // A picture not from the table is appended as a new row, which becomes the record it
                // is from, so the next save updates that row.
                DataRow row = table.NewRow();
                ToDataRow(table, row, false);
                table.Rows.Add(row);
                BackGroundRecord record = new BackGroundRecord();
                // ID takes the XH that ToDataRow just gave the new row, which ties this shape to
                // that row for later saves and deletes.
                record.XH = ID = Convert.ToInt32(row["XH"]);
                record.PictureName = PictureName;
                record.LeftTopPoint = this[0].Clone();
                record.RightBottomPoint = this[1].Clone();
                (shape_layer.DataLayer as DataLayerBackGround).BackGroundInfo[ID.ToString()] = record;
                fromtable = true;
            }
            
        }
        private void ToDataRow(DataTable table, DataRow row, bool edit)
        {

             // A new row gets its identity columns from the current selector and XH = MAX(XH) + 1.
             // An edit keeps those and rewrites only the name and corners.
             if (!edit)
             {
                 //获取表里XH的最大值

                    object xh_max = table.Compute("MAX(XH)", "");
                    int xh = 0;
                    // MAX over an empty table gives DBNull, so the first row gets XH 1; with
                    // existing rows XH 3 and 7, the new row gets 8.
                    if ( xh_max.GetType() == typeof(System.DBNull) )
                    {
                        xh = 0;
                    }
                    else
                    {
                        xh = int.Parse( table.Compute("MAX(XH)", "").ToString() );
                    }

                 row["DW"] = shape_layer.ShapeManager.Manager.SelectorInfo.DW;
                 row["QK"] = shape_layer.ShapeManager.Manager.SelectorInfo.QK;
                 row["JDMC"] = shape_layer.ShapeManager.Manager.SelectorInfo.JDMC;
                 row["XH"] = xh + 1;
             }
             row["TPMC"] = this.PictureName;
             // The ZXJ columns hold corner 0 and the YSJ columns hold corner 1.
             row["ZXJX"] = this[0].X;
             row["ZXJY"] = this[0].Y;
             row["YSJX"] = this[1].X;
             row["YSJY"] = this[1].Y;
        }

        public override bool OnMouseDoubleClick(object sender, MouseEventArgument e)
        {
            // Opens a modal dialog for this picture and always returns false once it closes.
            VELVEMEX.ConfigForm.PictureInputBorderForm form = new VELVEMEX.ConfigForm.PictureInputBorderForm(this.shape_layer.ShapeManager, this);
            form.ShowDialog();

            return false;
        }
    }
}
