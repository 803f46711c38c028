/*
 * Public enum of two coordinate types: BeiJing54 is zero, XiAn80 is one.
 */
namespace VELVEMEX.全局管理
{
    public enum CoordType
    {
        BeiJing54,XiAn80
    }

}
