// Stand-in for the well-logging-curve module's LoggingCurveManager (not available here): it has no
// curve data, so no curve is visible and no well has a curve.
using System.Collections.Generic;

namespace VELVEMEX
{
    public class LoggingCurveManager
    {
        private static LoggingCurveManager instance = new LoggingCurveManager();

        public static LoggingCurveManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 批量读入各井的测井曲线数据（替身：没有数据）
        /// </summary>
        public void PatchLoadLoadWellLoggingCurveData(List<string> wellid_list)
        {
        }

        /// <summary>
        /// 要显示的测井曲线配置（替身：空表）
        /// </summary>
        public IList<LoggingCurveConfig> GetVisibleLoggingCurveConfigList()
        {
            return new List<LoggingCurveConfig>();
        }

        /// <summary>
        /// 某井的某条测井曲线（替身：没有）
        /// </summary>
        public LoggingCurve GetLoggingCurve(string wellid, string curve_name)
        {
            return null;
        }
    }
}
