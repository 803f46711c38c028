// Stand-in for the well-logging-curve module's LoggingCurveConfig (not available here): the
// display settings of one curve that VELVEMEX reads.
using System.Drawing;

namespace VELVEMEX
{
    public class LoggingCurveConfig
    {
        public string Name;         //曲线名
        public Color Color;
        public float LeftValue;     //左刻度值
        public float RightValue;    //右刻度值
    }
}
