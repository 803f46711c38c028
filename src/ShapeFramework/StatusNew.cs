/*
 * Shape that draws a small chart of the values in list_z at its reference point: a pie when
 * DrawType is BZT, bars when it is ZZT, and nothing for any other type. Slices and bars take their
 * fill from brush_list, cycling through it by index. The pie's radius is scaled by K and its
 * slices swept over RotateAngle from StartAngle, while each bar's height is divided by its entry
 * in k_list. ColorStr and KListStr expose the colour and ratio lists as semicolon-separated text
 * for the property grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Utilities.Geometry;
using Point = System.Drawing.Point;
using SolidBrush = System.Drawing.SolidBrush;
using Utilities.Drawing;
using Utilities.StringFormat;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class StatusNew : RectangleBase
    {
        private DrawType draw_type;
        private float start_angle;

        [System.ComponentModel.Category("现状图")]
        [System.ComponentModel.DisplayName("绘图类型")]
        public DrawType DrawType
        {
            set
            {
                draw_type = value;
            }
            get
            {
                return this.draw_type;
            }
        }

        [System.ComponentModel.DisplayName("缩放系数")]
        [System.ComponentModel.Category("现状图")]
        public float K
        {
            set
            {
                this.k = value;
            }
            get
            {
                return this.k;
            }
        }

        [System.ComponentModel.DisplayName("开始角度")]
        [System.ComponentModel.Category("现状图")]
        public float StartAngle
        {
            set
            {
                this.start_angle = value;
            }
            get
            {
                return this.start_angle;
            }
        }

        [System.ComponentModel.Category("现状图")]
        [System.ComponentModel.DisplayName("旋转角度")]
        public float RotateAngle
        {
            set
            {
                this.rotate_angle = value;
            }
            get
            {
                return this.rotate_angle;
            }
        }

        [System.ComponentModel.Category("现状图")]
        [System.ComponentModel.DisplayName("颜色列表")]
        public string ColorStr
        {
            set
            {
                string str = value;
                if (str == null)
                {
                    return;
                }
                // Full-width semicolons are turned into ASCII ones so either separator splits the
                // text. The old brushes are then discarded and one brush is added per piece,
                // including empty pieces.
                str = str.Replace("；", ";");
                string[] strings = str.Split(';');
                brush_list.Clear();
                for (int i = 0; i < strings.Length; i++)
                {
                    System.Drawing.Color c = Utilities.StringFormat.StringFormat.ToColor(strings[i]);
                    brush_list.Add(new SolidBrush(c));
                }
            }
            get
            {
                // Colours are joined with ';' between entries and no trailing separator, unlike
                // KListStr.
                string result = "";
                for (int i = 0; i < brush_list.Count; i++)
                {
                    if (i > 0)
                    {
                        result = result + ";";
                    }
                    result = result + Utilities.StringFormat.StringFormat.FromColor(brush_list[i].Color);
                }
                return result;
            }
        }

        [System.ComponentModel.DisplayName("值")]
        [System.ComponentModel.Category("现状图")]
        public List<double> ListZ
        {
            set
            {
                // The setter copies into the existing list rather than keeping value, while the
                // getter returns the live list, so edits made through it affect the next draw.
                list_z.Clear();
                for (int i = 0; i < value.Count; i++)
                {
                    list_z.Add(value[i]);
                }
            }
            get
            {
                return this.list_z;
            }
        }



        [System.ComponentModel.DisplayName("比例列表")]
        [System.ComponentModel.Category("柱状图")]
        public string KListStr
        {
            set
            {
                string str = value;
                // Each piece is parsed with ToFloat and a second argument of 1. The getter below
                // appends ';' after every entry, so setting its own output back yields one extra
                // empty piece at the end.
                str = str.Replace("；", ";");
                string[] strings = str.Split(';');
                k_list.Clear();
                for (int i = 0; i < strings.Length; i++)
                {
                    float f = Utilities.StringFormat.StringFormat.ToFloat(strings[i], 1);
                    k_list.Add(f);
                }
            }
            get
            {
                string result = "";
                for (int i = 0; i < k_list.Count; i++)
                {
                    result = result + k_list[i].ToString() + ";";
                }
                return result;
            }
        }


        /// <summary>
        /// Defaults: a K of 6, a full 360-degree sweep, and three opaque brushes that are cycled
        /// when there are more values than colours.
        /// </summary>
        private float k = 6;
        private float rotate_angle = 360;
        private List<SolidBrush> brush_list = new List<SolidBrush>()
        {
            new SolidBrush(Color.FromArgb(255, 0, 140, 0)),
            new SolidBrush(Color.FromArgb(255, 255, 0, 0)),
            new SolidBrush(Color.FromArgb(255, 0, 0, 255))
        };
        private List<double> list_z = new List<double>();
        private List<float> k_list = new List<float>();
        /********************* 构造函数 *******************/
        #region 构造函数
        
        public StatusNew()
        {
        }
        

        /// <summary>
        /// 构造方法 。以参考点，色带方式创建图形
        /// </summary>
        /// <param name="shape_layer">形状图层</param>
        /// <param name="point">参考点</param>
        /// <param name="name">图形名称</param>
        public StatusNew(ShapeLayer shape_layer, Utilities.Geometry.Point point, string name)
            : base(shape_layer, point, name)
        {
            // The border pen becomes black at alpha 100, the shape is filled and dragging is
            // turned off. The parameterless constructor skips this and is the one Clone uses
            // before Copy.
            BorderPen.Color = System.Drawing.Color.FromArgb(100, 0, 0, 0);
            filled = true;
            CanDrag = false;
        }
        #endregion

        #region 成员方法

        #region 画图
        /// <summary>
        /// 重绘图形
        /// </summary>
        /// <param name="graphics">GDI绘图图面</param>
        /// <param name="matrix">坐标转换矩阵</param>
        public override void Draw(System.Drawing.Graphics graphics, Utilities.Transform.TransformMatrix matrix)
        {
            if (visible)
            {
                BeforeDraw(graphics, matrix);

                switch (draw_type)
                {
                    case DrawType.BZT:
                        DrawBZT(graphics, matrix);
                        break;
                    case DrawType.ZZT:
                        DrawZZT(graphics, matrix);
                        break;
                }    
                AfterDraw(graphics, matrix);
            }
        }

        /// <summary>
        /// 画饼状图
        /// </summary>
        /// <param name="graphics">GDI绘图图面</param>
        /// <param name="matrix">坐标转换矩阵</param>
        /// <returns>执行结果</returns>
        private void DrawBZT(System.Drawing.Graphics graphics, Utilities.Transform.TransformMatrix matrix)
        {
            // 将物理坐标系下的参考点，转换到逻辑坐标系下
            Utilities.Geometry.Point point = this[0].Clone();
            matrix.Physics_to_Logic(point);

            double all_z = 0;
            for (int i = 0; i < list_z.Count; i++)
            {
                all_z += list_z[i];
            }

            // A sum near zero is skipped because it divides every slice's share.
            if (Math.Abs(all_z) < 0.000001) return;

            // The radius is the square root of the absolute sum divided by K, and pies under 1
            // unit are not drawn. Example: values 30, 50 and 20 sum to 100, the square root gives
            // 10, and K = 6 gives r ≈ 1.67.
            double rs = Math.Sqrt(Math.Abs(all_z));
            double r = rs/K;

            if (r < 1) return;

            Utilities.Geometry.Rectangle rect = Utilities.Geometry.Rectangle.FromCentralPoint(point, r, r);

            //画饼状图
            //0； 北  -90；东北    180；西   -180；西    90；西南
            float top = -StartAngle;
            float sweap = -StartAngle;
            
            // GDI+ takes angles clockwise from the x-axis, so negating StartAngle and each sweep
            // turns the slices the other way. Each slice starts where the previous one ended.
            for (int i = 0; i < list_z.Count; i++)
            {
                // Each sweep is the value's share of RotateAngle, negated. Example with the values
                // above and RotateAngle 360: 30/100 * 360 = 108, so the first slice sweeps -108
                // and the next starts 108 degrees further on.
                sweap = -(float)(list_z[i] / all_z * RotateAngle);

                if (Filled)
                {
                    graphics.FillPie(brush_list[i%brush_list.Count], rect.ToRectangle(), top, sweap);
                }
                // Each slice's outline uses a pen in the slice's own colour and is drawn whether
                // or not Filled is set.
                graphics.DrawPie((new Utilities.Drawing.Pen(brush_list[i % brush_list.Count].Color)).ToPen(), rect.ToRectangle(), top, sweap);

                top += sweap;
            }
            
        }

        /// <summary>
        /// 画柱状图
        /// </summary>
        /// <param name="graphics">GDI绘图图面</param>
        /// <param name="matrix">坐标转换矩阵</param>
        /// <returns>执行结果</returns>
        private void DrawZZT(System.Drawing.Graphics graphics, Utilities.Transform.TransformMatrix matrix)
        {
            // 将物理坐标系下的参考点，转换到逻辑坐标系下
            Utilities.Geometry.Point point = this[0].Clone();
            matrix.Physics_to_Logic(point);

            // Bars are 15 units wide and laid out around point.X, and list_z.Count / 2 is integer
            // division. With three values the bars span -15 to 0, 0 to 15 and 15 to 30 relative to
            // point.X.
            float width = 15;

            double bili = 1;
            for (int i = 0; i < list_z.Count; i++)
            {
                // A bar with no k_list entry of its own reuses the last ratio read, starting from
                // 1. Example: k_list [2] with values 10 and 20 divides both bars by 2, giving
                // heights 5 and 10.
                if (i < k_list.Count)
                {
                    bili = k_list[i];
                }
                
                double l = point.X + width * (i - (list_z.Count / 2));
                // Heights grow towards smaller Y from point.Y, which is the bar's bottom edge.
                double t = point.Y - list_z[i] / bili;
                double r = point.X + width * (i + 1 - (list_z.Count / 2));
                double b = point.Y;
                Utilities.Geometry.Rectangle rect = Utilities.Geometry.Rectangle.FromLTRB(l, t, r, b);

                if (Filled)
                {
                    graphics.FillRectangle(brush_list[i % brush_list.Count], rect.ToRectangle());
                }
                graphics.DrawRectangle(this.BorderPen.ToPen(), rect.ToRectangle());
                
            }

        }
        #endregion
        /// <summary>
        /// 复制现状图
        /// </summary>
        /// <returns>现状图复制品</returns>
        public override Shape Clone()
        {
            StatusNew cm = new StatusNew();
            cm.Copy(this);
            return cm;
        }

        /// <summary>
        /// 拷贝现状图
        /// </summary>
        /// <param name="other">现状图源</param>
        public override void Copy(Shape other)
        {
            // Beyond the base shape, the angles, type, K, colours, ratios and values are copied.
            StatusNew sm = other as StatusNew;
            base.Copy(sm);
            this.StartAngle = sm.start_angle;
            this.RotateAngle = sm.rotate_angle;
            this.draw_type = sm.draw_type;
            this.k = sm.k;
            // Brushes are rebuilt from the source's colours rather than shared, so the two shapes
            // can be recoloured independently.
            this.brush_list = new List<SolidBrush>();
            for (int i = 0; i < sm.brush_list.Count; i++)
            {
                this.brush_list.Add(new SolidBrush(sm.brush_list[i].Color));
            }
            this.list_z = new List<double>(sm.list_z);
            this.k_list = new List<float>(sm.k_list);
        }

        #endregion
    }
}
