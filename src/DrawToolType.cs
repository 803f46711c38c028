namespace VELVEMEX
{
    /// <summary>
    /// NumberOfDrawTools must stay last so its value equals the count of tools before it.
    /// </summary>
    public enum DrawToolType
    {
       Pointer,            //指针工具
 RectangleF,            //矩形绘图工具
 Ellipse,            //椭圆绘图工具
 Line,            //直线绘图工具
 Polygon,            //多边形形绘图工具
 NumberOfDrawTools            //一共有5种绘图工具
    }
}
