/*
 * Holds serializable settings for a well-net line layer: three preset text fields and a pen for
 * curves whose colour is fully opaque black.
 */
using System;
using Utilities.Drawing;
using System.Drawing;
using Pen = Utilities.Drawing.Pen;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 测线部署参数
    /// </summary>
    [Serializable()]
    public class ParameterWellNet : Parameter
    {
        public string DW = "示例作业区";
        public string QK = "乌36";
        public string FL =  "井网线";

        public ParameterWellNet()
        {
        }

        /// <summary>
        /// pen of curves
        /// </summary>
        public Pen Pen = new Pen(Color.FromArgb(255, 0, 0, 0));
    }
}
