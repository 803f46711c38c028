using System;
using System.Drawing;
using System.Collections.Generic;

namespace VELVEMEX
{
    /// <summary>
    /// 全局管理：当前图形管理器、数据管理，以及各图素共用的计算
    /// </summary>
    public static class GlobleManager
    {
        /// <summary> 贝塞尔曲线每段的点数 </summary>
        private const int N = 20;

        /// <summary> 当前图形管理器 </summary>
        public static ShapeManager shape_manager;
        /// <summary> 当前数据管理 </summary>
        public static DataManager Data_Manage;
        /// <summary> 图层名 -> 数据源编号（数据表名） </summary>
        public static Dictionary<string, string> TableNameToSjyidList = new Dictionary<string, string>();
        /// <summary> 随机数（砂层颜色） </summary>
        public static Random autoRand = new Random();

        #region 字符串转换
        public static float MyStringToFloat(string str)
        {
            return MyStringToFloat(str, 0f);
        }

        /// <summary>
        /// 字符串转浮点数，转不了时取默认值
        /// </summary>
        public static float MyStringToFloat(string str, float default_value)
        {
            float value;
            if (float.TryParse(str, out value))
            {
                return value;
            }
            return default_value;
        }

        /// <summary>
        /// 字符串转整数，转不了时取默认值
        /// </summary>
        public static int MyStringToInt(string str, int default_value)
        {
            int value;
            if (int.TryParse(str, out value))
            {
                return value;
            }
            return default_value;
        }

        /// <summary>
        /// 颜色文本（ToArgb 的整数，或 "A,R,G,B"、"R,G,B"）转颜色
        /// </summary>
        public static Color ToColor(string str)
        {
            return Utilities.StringFormat.StringFormat.ToColor(str);
        }
        #endregion

        #region 矩形
        /// <summary>
        /// 把宽高为负的矩形（向左、向上拖出的）转成左上角起、宽高为正的矩形
        /// </summary>
        public static void RectangleNormalize(ref Rectangle rect)
        {
            if (rect.Width < 0)
            {
                rect.X += rect.Width;
                rect.Width = -rect.Width;
            }
            if (rect.Height < 0)
            {
                rect.Y += rect.Height;
                rect.Height = -rect.Height;
            }
        }

        public static PointF GetCenterPoint(Rectangle rect)
        {
            return new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
        }

        public static PointF GetCenterPoint(RectangleF rect)
        {
            return new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
        }

        /// <summary>
        /// 点集的外接矩形，依次输出 左、右、上、下（xmin、xmax、ymin、ymax）
        /// </summary>
        public static void GetMaxRectangle(List<PointF> points, out float xmin, out float xmax, out float ymin, out float ymax)
        {
            xmin = float.MaxValue;
            xmax = float.MinValue;
            ymin = float.MaxValue;
            ymax = float.MinValue;
            foreach (PointF p in points)
            {
                xmin = Math.Min(xmin, p.X);
                xmax = Math.Max(xmax, p.X);
                ymin = Math.Min(ymin, p.Y);
                ymax = Math.Max(ymax, p.Y);
            }
        }

        /// <summary>
        /// 四个点的外接矩形，依次输出 左、右、上、下（xmin、xmax、ymin、ymax）
        /// </summary>
        public static void GetMaxRectangle(PointF p1, PointF p2, PointF p3, PointF p4, out float xmin, out float xmax, out float ymin, out float ymax)
        {
            GetMaxRectangle(new List<PointF>(new PointF[] { p1, p2, p3, p4 }), out xmin, out xmax, out ymin, out ymax);
        }

        /// <summary>
        /// 按对齐方式生成文字格式
        /// </summary>
        public static StringFormat GetStringFormat(ContentAlignment alignment)
        {
            StringFormat format = new StringFormat();
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    format.Alignment = StringAlignment.Center;
                    break;
                default:
                    format.Alignment = StringAlignment.Far;
                    break;
            }
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    format.LineAlignment = StringAlignment.Center;
                    break;
                default:
                    format.LineAlignment = StringAlignment.Far;
                    break;
            }
            return format;
        }
        #endregion

        #region 线的选中判断
        /// <summary>
        /// 点到线段 p1-p2 的距离不大于 dis 时为选中
        /// </summary>
        public static bool IsSelectedLine(PointF p, PointF p1, PointF p2, float dis)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            double length2 = dx * dx + dy * dy;
            double t = 0;
            if (length2 > 0)
            {
                t = ((p.X - p1.X) * dx + (p.Y - p1.Y) * dy) / length2;
                t = Math.Max(0, Math.Min(1, t));
            }
            double x = p1.X + t * dx - p.X;
            double y = p1.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y) <= dis;
        }

        /// <summary>
        /// 点选中折线（相邻点连成的各线段）中的任一段
        /// </summary>
        public static bool IsSelectedLines(PointF p, List<PointF> points, float dis)
        {
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (IsSelectedLine(p, points[i], points[i + 1], dis))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 贝塞尔曲线
        /// <summary>
        /// 编辑点集转换成贝塞尔曲线点集（均匀二次B样条）；不闭合时曲线拉到首尾编辑点，闭合时首尾相接
        /// </summary>
        public static void ChangeLogicEditPointsToBCurePoints(List<PointF> LogicEditPoints, ref List<PointF> LogicCurePoints, bool IsClose)
        {
            int num = LogicEditPoints.Count;
            int PointCount = IsClose ? num : num - 2;
            LogicCurePoints.Clear();
            for (int i = 0; i < PointCount; i++)
            {
                PointF p1 = LogicEditPoints[i];
                PointF p2 = LogicEditPoints[(i + 1) % num];
                PointF p3 = LogicEditPoints[(i + 2) % num];
                for (int j = 0; j < N; j++)
                {
                    double t = (double)j / N;
                    double w1 = 0.5 * (t - 1) * (t - 1);
                    double w2 = 0.5 * (-2 * t * t + 2 * t + 1);
                    double w3 = 0.5 * t * t;
                    LogicCurePoints.Add(new PointF((float)(w1 * p1.X + w2 * p2.X + w3 * p3.X), (float)(w1 * p1.Y + w2 * p2.Y + w3 * p3.Y)));
                }
            }
            if (!IsClose)
            {
                LogicCurePoints.Insert(0, LogicEditPoints[0]);
                LogicCurePoints.Add(LogicEditPoints[num - 1]);
            }
            else if (LogicCurePoints.Count > 0)
            {
                LogicCurePoints.Add(LogicCurePoints[0]);
            }
        }
        #endregion

        /// <summary>
        /// 屏幕上一点的颜色
        /// </summary>
        public static Color GetScreenPointColor(Point point)
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(point, Point.Empty, new Size(1, 1));
                }
                return bmp.GetPixel(0, 0);
            }
        }
    }
}
