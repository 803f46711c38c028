/*
 * Draws chart point markers with GDI+, either straight onto a Graphics or as figures added to a
 * caller's GraphicsPath, and draws one Bezier wave segment. Both marker methods work out the same
 * corner and edge-midpoint coordinates from a center point and a width and height. A switch on
 * CurvePtStyles then picks which of those points make up the shape. DrawPoint fills or strokes at
 * once, depending on Filled. DrawPathAddPoint only appends figures, so the caller can render many
 * markers later with one DrawPath or FillPath call. No state is kept between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;

namespace VELVEMEX
{
    /// <summary>
    /// 定义通用的静态绘图方法
    /// </summary>

    public class PublicDraw
    {
        /// <summary>
        /// Every drawing method except DrawPie is static, so an instance built here carries no
        /// state.
        /// </summary>
        public PublicDraw()
        {
        }

        public void DrawPie()
        {

        }

        /// <summary>
        /// 按照参数绘制点
        /// </summary>
        /// <param name="g">Graphics对象</param>
        /// <param name="CenterPoint">绘制点的几何中心</param>
        /// <param name="PointBrush">填充时使用的画刷</param>
        /// <param name="DrawPen">绘制轮廓线时使用的画笔</param>
        /// <param name="Filled">true——填充,false——仅描轮廓线</param>
        /// <param name="PointStyle">绘制点的类型</param>
        public static void DrawPoint(Graphics g, PointF CenterPoint, int RectWidth, int RectHeight,
            Brush PointBrush, Pen DrawPen, bool Filled, CurvePtStyles PointStyle)
        {
            // This sets the smoothing mode on the caller's Graphics and leaves it set, so it also
            // applies to whatever is drawn on that Graphics afterwards.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // The halves are computed in float so odd sizes keep their half pixel: a width of 5
            // gives 2.5, where integer division would give 2.
            float half_width = RectWidth / 2.0f;
            float half_height = RectHeight / 2.0f;

            //创建点集数组
            Point rectOrigin = new Point(Convert.ToInt32(CenterPoint.X - half_width), Convert.ToInt32(CenterPoint.Y - half_height));   //左上角点
            // Four corners and four edge midpoints are built from the center. For center (10,10),
            // width 6 and height 4: upperLeft is (7,8), lowerRight is (13,12), topMiddle is (10,8)
            // and rightMiddle is (13,10).
            PointF upperLeft = new PointF(CenterPoint.X - half_width, CenterPoint.Y - half_height);                                        //左上角点
            PointF lowerLeft = new PointF(CenterPoint.X - half_width, CenterPoint.Y + half_height);                                        //左下角点
            PointF upperRight = new PointF(CenterPoint.X + half_width, CenterPoint.Y - half_height);                                       //右上角点
            PointF lowerRight = new PointF(CenterPoint.X + half_width, CenterPoint.Y + half_height);                                       //右下角点
            PointF topMiddle = new PointF(CenterPoint.X, CenterPoint.Y - half_height);                                                     //上边中点
            PointF bottomMiddle = new PointF(CenterPoint.X, CenterPoint.Y + half_height);                                                  //下边中点
            PointF leftMiddle = new PointF(CenterPoint.X - half_width, CenterPoint.Y);                                                     //左边中点
            PointF rightMiddle = new PointF(CenterPoint.X + half_width, CenterPoint.Y);                                                    //右边中点

            //创建矩形对象
            RectangleF rectDraw = new RectangleF(upperLeft, new SizeF(RectWidth, RectHeight));                                             //创建绘图用矩形
            // This rect takes its integer origin from Convert.ToInt32, which rounds halves to
            // even. A center X of 10.5 with width 4 gives 8.5, which rounds to 8, so rect can sit
            // up to half a pixel away from rectDraw.
            Rectangle rect = new Rectangle(rectOrigin, new Size(RectWidth, RectHeight));                                                   //创建填充用矩形
            // The small dot is always 4 by 4, whatever RectWidth and RectHeight are. Its origin is
            // truncated by the int cast, so a center of (10.7,10.7) gives origin (8,8).
            Rectangle rectSmall = new Rectangle((int)(CenterPoint.X - 2), (int)(CenterPoint.Y - 2), 4, 4);                                 //创建小圆用矩形

            // Only the ellipse-outline branch and the polygon branches put figures into this local
            // path.
            GraphicsPath gp = new GraphicsPath();

            switch (PointStyle)
            {
                // A filled rectangle uses the float rectDraw, while the outline uses the integer
                // rect.
                case CurvePtStyles.Rectangle:        //矩形
                    if (Filled)
                        g.FillRectangle(PointBrush, rectDraw);
                    else
                        g.DrawRectangle(DrawPen, rect);
                    break;
                // A filled circle is a full 360-degree pie on the integer rect. The outline is an
                // ellipse path on the float rectDraw.
                case CurvePtStyles.Circle:           //圆形
                    if (Filled)
                        g.FillPie(PointBrush, rect, 0, 360);
                    else
                    {
                        gp.AddEllipse(rectDraw);
                        g.DrawPath(DrawPen, gp);
                    }
                    break;
                case CurvePtStyles.Triangle:         //正三角
                    PointF[] pointsGPTriangle = { topMiddle, lowerLeft, lowerRight };
                    // A tension of 0 makes the closed cardinal spline run straight between the
                    // points, so three points give a true triangle rather than a rounded shape.
                    gp.AddClosedCurve(pointsGPTriangle, 0);
                    if (Filled)
                        g.FillPath(PointBrush, gp);
                    else
                        g.DrawPath(DrawPen, gp);
                    break;
                case CurvePtStyles.DownTriangle:      //倒三角
                    PointF[] pointsGPDown = { upperLeft, upperRight, bottomMiddle };
                    gp.AddClosedCurve(pointsGPDown, 0);
                    if (Filled)
                        g.FillPath(PointBrush, gp);
                    else
                        g.DrawPath(DrawPen, gp);
                    break;
                // The line-only styles ignore Filled and PointBrush and stroke with DrawPen alone.
                case CurvePtStyles.Cross:             //十字形
                    g.DrawLine(DrawPen, topMiddle, bottomMiddle);
                    g.DrawLine(DrawPen, leftMiddle, rightMiddle);
                    break;
                case CurvePtStyles.DiagCross:         //交叉线
                    g.DrawLine(DrawPen, upperLeft, lowerRight);
                    g.DrawLine(DrawPen, lowerLeft, upperRight);
                    break;
                // Star is Cross and DiagCross together: four lines crossing at the center.
                case CurvePtStyles.Star:             //星形
                    g.DrawLine(DrawPen, topMiddle, bottomMiddle);
                    g.DrawLine(DrawPen, leftMiddle, rightMiddle);
                    g.DrawLine(DrawPen, upperLeft, lowerRight);
                    g.DrawLine(DrawPen, lowerLeft, upperRight);
                    break;
                case CurvePtStyles.Diamond:          //菱形
                    // The diamond's vertices are the four edge midpoints, so width 6 and height 4
                    // give a diamond 6 wide and 4 tall.
                    PointF[] pointsGPDiamond = { topMiddle, leftMiddle, bottomMiddle, rightMiddle };
                    gp.AddClosedCurve(pointsGPDiamond, 0);
                    if (Filled)
                        g.FillPath(PointBrush, gp);
                    else
                        g.DrawPath(DrawPen, gp);
                    break;
                // SmallDot ignores the requested size and always uses the fixed 4 by 4 rectSmall.
                case CurvePtStyles.SmallDot:         //小点
                    if (Filled)
                        g.FillPie(PointBrush, rectSmall, 0, 360);
                    else
                        g.DrawPie(DrawPen, rectSmall, 0, 360);
                    break;
                case CurvePtStyles.Nothing:
                    break;
                // The apex sits at the left-edge midpoint and the base runs along the right edge,
                // mirroring RightTriangle.
                case CurvePtStyles.LeftTriangle:
                    PointF[] pointsGPLeft = { leftMiddle, upperRight, lowerRight };
                    gp.AddClosedCurve(pointsGPLeft, 0);
                    if (Filled)
                        g.FillPath(PointBrush, gp);
                    else
                        g.DrawPath(DrawPen, gp);
                    break;
                case CurvePtStyles.RightTriangle:    //右三角
                    PointF[] pointsGPRight = { upperLeft, lowerLeft, rightMiddle };
                    gp.AddClosedCurve(pointsGPRight, 0);
                    if (Filled)
                        g.FillPath(PointBrush, gp);
                    else
                        g.DrawPath(DrawPen, gp);
                    break;
                // Sphere and PolishedSphere draw nothing in this method.
                case CurvePtStyles.Sphere:            //球状
                    break;
                case CurvePtStyles.PolishedSphere:    //抛光球状
                    break;
                // Any other enum value draws nothing, and the local path is released here.
                default:
                    gp.Dispose();
                    break;
            }
        }

        /// <summary>
        /// 使用参数指定的绘制点样式向GraphicsPath对象添加图形
        /// </summary>
        /// <param name="gp">已有的GraphicsPath对象</param>
        /// <param name="CenterPoint">绘制点的几何中心</param>
        /// <param name="RectWidth">绘制点的几何外形的宽</param>
        /// <param name="RectHeight">绘制点的几何外形的高</param>
        /// <param name="PointStyle">绘制点的类型</param>
        public static void DrawPathAddPoint(GraphicsPath gp, PointF CenterPoint, int RectWidth, int RectHeight, CurvePtStyles PointStyle)
        {
            // The geometry is the same as in DrawPoint, but here the coordinates only become
            // figures in gp and nothing is drawn.
            float half_width = RectWidth / 2.0f;
            float half_height = RectHeight / 2.0f;

            //创建点集数组
            Point rectOrigin = new Point(Convert.ToInt32(CenterPoint.X - half_width), Convert.ToInt32(CenterPoint.Y - half_height));   //左上角点
            PointF upperLeft = new PointF(CenterPoint.X - half_width, CenterPoint.Y - half_height);                                        //左上角点
            PointF lowerLeft = new PointF(CenterPoint.X - half_width, CenterPoint.Y + half_height);                                        //左下角点
            PointF upperRight = new PointF(CenterPoint.X + half_width, CenterPoint.Y - half_height);                                       //右上角点
            PointF lowerRight = new PointF(CenterPoint.X + half_width, CenterPoint.Y + half_height);                                       //右下角点
            PointF topMiddle = new PointF(CenterPoint.X, CenterPoint.Y - half_height);                                                     //上边中点
            PointF bottomMiddle = new PointF(CenterPoint.X, CenterPoint.Y + half_height);                                                  //下边中点
            PointF leftMiddle = new PointF(CenterPoint.X - half_width, CenterPoint.Y);                                                     //左边中点
            PointF rightMiddle = new PointF(CenterPoint.X + half_width, CenterPoint.Y);                                                    //右边中点

            //创建矩形对象
            RectangleF rectDraw = new RectangleF(upperLeft, new SizeF(RectWidth, RectHeight));                                             //创建绘图用矩形
            Rectangle rect = new Rectangle(rectOrigin, new Size(RectWidth, RectHeight));                                                   //创建填充用矩形
            Rectangle rectSmall = new Rectangle((int)(CenterPoint.X - 2), (int)(CenterPoint.Y - 2), 4, 4);                                 //创建小圆用矩形

            // Each branch calls StartFigure first, so the marker is not joined to the last point
            // of whatever the caller already added to gp.
            switch (PointStyle)
            {
                case CurvePtStyles.Rectangle:        //矩形
                    gp.StartFigure();
                    gp.AddRectangle(rectDraw);
                    // Closing the figure ends this marker's outline, so the next figure added to
                    // gp starts on its own.
                    gp.CloseFigure();
                    break;
                case CurvePtStyles.Circle:           //圆形
                    gp.StartFigure();
                    gp.AddEllipse(rectDraw);
                    gp.CloseFigure();
                    break;
                case CurvePtStyles.Triangle:         //正三角
                    PointF[] pointsGPTriangle = { topMiddle, lowerLeft, lowerRight };
                    gp.StartFigure();
                    // As in DrawPoint, a tension of 0 keeps the triangle's edges straight.
                    gp.AddClosedCurve(pointsGPTriangle, 0);
                    gp.CloseFigure();
                    break;
                case CurvePtStyles.DownTriangle:      //倒三角
                    PointF[] pointsGPDown = { upperLeft, upperRight, bottomMiddle };
                    gp.StartFigure();
                    gp.AddClosedCurve(pointsGPDown, 0);
                    gp.CloseFigure();
                    break;
                // Each line gets its own figure and is not closed, so the two strokes stay
                // separate open segments instead of being linked end to end.
                case CurvePtStyles.Cross:             //十字形
                    gp.StartFigure();
                    gp.AddLine(topMiddle, bottomMiddle);
                    gp.StartFigure();
                    gp.AddLine(leftMiddle, rightMiddle);
                    break;
                case CurvePtStyles.DiagCross:         //交叉线
                    gp.StartFigure();
                    gp.AddLine(upperLeft, lowerRight);
                    gp.StartFigure();
                    gp.AddLine(lowerLeft, upperRight);
                    break;
                // The four lines of the star each get a separate open figure through the center.
                case CurvePtStyles.Star:             //星形
                    gp.StartFigure();
                    gp.AddLine(topMiddle, bottomMiddle);
                    gp.StartFigure();
                    gp.AddLine(leftMiddle, rightMiddle);
                    gp.StartFigure();
                    gp.AddLine(upperLeft, lowerRight);
                    gp.StartFigure();
                    gp.AddLine(lowerLeft, upperRight);
                    break;
                case CurvePtStyles.Diamond:          //菱形
                    PointF[] pointsGPDiamond = { topMiddle, leftMiddle, bottomMiddle, rightMiddle };
                    gp.StartFigure();
                    gp.AddClosedCurve(pointsGPDiamond, 0);
                    gp.CloseFigure();
                    break;
                // The small dot's ellipse is always 4 by 4, independent of RectWidth and
                // RectHeight.
                case CurvePtStyles.SmallDot:         //小点
                    gp.StartFigure();
                    gp.AddEllipse(rectSmall);
                    gp.CloseFigure();
                    break;
                // Nothing adds no figure and leaves gp unchanged.
                case CurvePtStyles.Nothing:
                    break;
                case CurvePtStyles.LeftTriangle:
                    PointF[] pointsGPLeft = { leftMiddle, upperRight, lowerRight };
                    gp.StartFigure();
                    gp.AddClosedCurve(pointsGPLeft, 0);
                    gp.CloseFigure();
                    break;
                case CurvePtStyles.RightTriangle:    //右三角
                    PointF[] pointsGPRight = { upperLeft, lowerLeft, rightMiddle };
                    gp.StartFigure();
                    gp.AddClosedCurve(pointsGPRight, 0);
                    gp.CloseFigure();
                    break;
                // Sphere and PolishedSphere add nothing to the path.
                case CurvePtStyles.Sphere:            //球状
                    break;
                case CurvePtStyles.PolishedSphere:    //抛光球状
                    break;
                default:
                    gp.Dispose();
                    break;
            }
        }
        /// <summary>
        /// Draws one S-shaped cubic Bezier. It starts at APointF and ends one WaveLength to the
        /// right and a quarter of WaveHeight above. Both control points sit at half the length, one
        /// above and one below the start by half the height. The halving and quartering use integer
        /// division: start (0,0), length 20 and height 10 give controls (10,-5) and (10,5) and end
        /// (20,-2), not (20,-2.5).
        /// </summary>
        public static void DrawWave(PointF APointF, int WaveLength, int WaveHeight, Color ALineColor, float APenWidth, System.Drawing.Graphics g)
        {
            // The pen is made per call from the color and width and disposed once the curve is
            // drawn.
            Pen AWavePen = new Pen(ALineColor, APenWidth);
            PointF PointF1 = new PointF(APointF.X + WaveLength / 2, APointF.Y - WaveHeight / 2);
            PointF PointF3 = new PointF(APointF.X + WaveLength / 2, APointF.Y + WaveHeight / 2);
            PointF PointF2 = new PointF(APointF.X + WaveLength, APointF.Y - WaveHeight / 4);
            // DrawBezier takes its arguments as start, first control, second control, end. That is
            // why PointF2, the end point, is passed last.
            g.DrawBezier(AWavePen, APointF, PointF1, PointF3, PointF2);
            AWavePen.Dispose();
        }
    }
}
