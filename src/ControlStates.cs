namespace VELVEMEX
{
    /// <summary>
    /// 控制状态：当前工具（鼠标在画布上的操作方式）
    /// psSelectShape 为第一个值，即默认状态
    /// </summary>
    public enum ControlStates
    {
        psSelectShape,      //选择、拖动图形
        psDrag,             //拖动视图
        psSelectWellID,     //框选井号
        psBlowup,           //放大
        psReduce,           //缩小
        psSelectRegion,     //区域放大
        psDrawLine,         //画直线
        psDrawRectangle,    //画矩形
        psDrawPolygon,      //画多边形
        psDrawPolygon1,
        psDrawPolygon2,
        psDrawPolygon3,
        psDrawTextBorder,   //添加文本注释
        psDrawFreeCurve,    //自由曲线
        psDrawCurve,        //圆滑曲线加点
        psEditCurve,        //编辑曲线
        psAddIsolineNote,   //增加等值线标注
        psMeasureLength,    //线段测量
        psMeasureArea,      //面积测量
        psSelectSubisoline, //选择等值线
        psDrawArc,          //画弧
        psDrawEllipse,      //画椭圆
        psDrawRRectangle,   //画圆角矩形
        psDrawText,         //画文本框
        psDrawImage         //画图片框
    }
}
