using System;

namespace VELVEMEX
{
    /// <summary>
    /// 集合对象-包含了被选择的图形元素
    /// </summary>
    public class PropertyEventArgs : EventArgs
    {
        /// <summary>
        /// 图形对象
        /// </summary>
        public ShapeBase[] ele;
        /// <summary>
        /// 是否可撤消
        /// </summary>
        public bool Undoable;
        /// <summary>
        /// 是否可重做
        /// </summary>
        public bool Redoable;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="a">图形元素的组</param>
        /// <param name="r">是否可以重做</param>
        /// <param name="u">是否可以撤销</param>
        public PropertyEventArgs(ShapeBase[] a, bool r, bool u)
        {
            // The constructor takes the redo flag before the undo flag, in the reverse order of
            // the fields.
            ele = a;
            Undoable = u;
            Redoable = r;
        }
    }
}
