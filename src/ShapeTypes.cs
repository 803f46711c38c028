namespace VELVEMEX
{
    /// <summary>
    /// 图素类型；0 为未指定，新建图素默认不属于任何类型
    /// </summary>
    public enum ShapeTypes
    {
        ECLIPSE = 1,    //井（椭圆）
        PIE = 2         //饼图
    }
}
