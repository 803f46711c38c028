/*
 * A selection frame built on a ShapeBase; setZoom only overwrites the inherited X1 and Y1 with the
 * given values.
 */
using System;

namespace VELVEMEX
{
    /// <summary>
    /// 选中图形的选择框
    /// </summary>
    [Serializable]
    public class SelRect : EditShapeAbsel
    {
        public SelRect(ShapeBase EL)
            : base(EL)
        {
        }

        /// <summary>
        /// 组合缩放后，选择框的右下角跟到组合的右下角
        /// </summary>
        public void setZoom(float x, float y)
        {
            X1 = x;
            Y1 = y;
        }
    }
}
