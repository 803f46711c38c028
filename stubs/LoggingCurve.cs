// Stand-in for the well-logging-curve module's LoggingCurve (not available here): a curve draws
// nothing.
using System.Drawing;

namespace VELVEMEX
{
    public class LoggingCurve
    {
        /// <summary>
        /// 在 region 中按 value_range 画曲线（替身：不画）
        /// </summary>
        public void DrawLoggingCurve(Graphics g, RectangleF region, RectangleF value_range, LoggingCurveConfig config)
        {
        }
    }
}
