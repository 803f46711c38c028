/*
 * Holds the program-wide drawing settings (caption, scale, production chart with its K-value
 * plate, compass, well display and four line styles) and saves the whole object with
 * BinaryFormatter to a file beside the executable. The constructor first fills every field with
 * defaults and then overwrites all nine from the file when it exists and can be read; any failure
 * leaves the defaults. Callers change settings through the properties and must call SaveParams for
 * the changes to outlast the process.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace VELVEMEX
{
    /// <summary>
    /// 全局参数配置集：新建时读参数文件，SaveParams 写回；没有参数文件时取默认值
    /// </summary>
    [Serializable]
    public class ReadAndWriteParamsSet
    {
        /// <summary> 参数文件名（程序目录下） </summary>
        private const string ParamsFileName = "VELVEMEXParams.dat";

        /// <summary>
        /// SaveParams serialises all nine fields and ReadParams copies them back one by one, so a
        /// field added here also needs a default and a copy line, or it will not be restored.
        /// </summary>
        private GraphicsCaptionParaRecord _GraphicsCaptionParams;
        private ScaleParaRecord _ScaleParams;
        private CakeSetParaRecord _CakeSetParams;
        private CompassRecord _CompassParams;
        private WellParamRecord _PublicSetParams;
        private SubsidiaryLinesSetParaRecord _HYMJSetParams;
        private SubsidiaryLinesSetParaRecord _DBGZSetParams;
        private SubsidiaryLinesSetParaRecord _YXHDSetParams;
        private SubsidiaryLinesSetParaRecord _DCXSetParams;

        /// <summary>
        /// Defaults come first, so a missing or unreadable file still leaves every field set.
        /// </summary>
        public ReadAndWriteParamsSet()
        {
            SetDefaultParams();
            ReadParams();
        }

        #region 属性
        /// <summary>
        /// 图形标题参数
        /// </summary>
        public GraphicsCaptionParaRecord GraphicsCaptionParams
        {
            // GraphicsCaptionParaRecord is a struct, so the getter hands out a copy; changing a
            // field of the result has no effect until it is assigned back through the setter.
            get { return _GraphicsCaptionParams; }
            set { _GraphicsCaptionParams = value; }
        }

        /// <summary>
        /// 比例尺参数
        /// </summary>
        public ScaleParaRecord ScaleParams
        {
            get { return _ScaleParams; }
            set { _ScaleParams = value; }
        }

        /// <summary>
        /// 开采现状图参数
        /// </summary>
        public CakeSetParaRecord CakeSetParams
        {
            get { return _CakeSetParams; }
            set { _CakeSetParams = value; }
        }

        /// <summary>
        /// K值图版参数，即开采现状图参数中的 KvalueParams
        /// </summary>
        public KvalueRecord KvalueParams
        {
            // Reads and writes the KvalueParams field inside the stored cake record; because
            // KvalueRecord is a struct, callers get a copy and must set it back here.
            get { return _CakeSetParams.KvalueParams; }
            set { _CakeSetParams.KvalueParams = value; }
        }

        /// <summary>
        /// 指北针参数
        /// </summary>
        public CompassRecord CompassParams
        {
            get { return _CompassParams; }
            set { _CompassParams = value; }
        }

        /// <summary>
        /// 井位图参数
        /// </summary>
        public WellParamRecord PublicSetParams
        {
            get { return _PublicSetParams; }
            set { _PublicSetParams = value; }
        }

        /// <summary>
        /// 含油面积参数
        /// </summary>
        public SubsidiaryLinesSetParaRecord HYMJSetParams
        {
            get { return _HYMJSetParams; }
            set { _HYMJSetParams = value; }
        }

        /// <summary>
        /// 底部构造参数
        /// </summary>
        public SubsidiaryLinesSetParaRecord DBGZSetParams
        {
            get { return _DBGZSetParams; }
            set { _DBGZSetParams = value; }
        }

        /// <summary>
        /// 有效厚度线参数
        /// </summary>
        public SubsidiaryLinesSetParaRecord YXHDSetParams
        {
            get { return _YXHDSetParams; }
            set { _YXHDSetParams = value; }
        }

        /// <summary>
        /// 断层线参数
        /// </summary>
        public SubsidiaryLinesSetParaRecord DCXSetParams
        {
            get { return _DCXSetParams; }
            set { _DCXSetParams = value; }
        }
        #endregion

        /// <summary>
        /// 保存参数到参数文件
        /// </summary>
        public void SaveParams()
        {
            // FileMode.Create replaces any earlier file; I/O and serialisation errors are not
            // caught here and reach the caller.
            using (Stream stream = new FileStream(GetParamsFilePath(), FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(stream, this);
            }
        }

        /// <summary>
        /// 读参数文件；文件不存在或读不出时保留默认值
        /// </summary>
        private void ReadParams()
        {
            string file_name = GetParamsFilePath();
            // A missing file is the first-run case, and the defaults set by the constructor stay.
            if (!File.Exists(file_name))
            {
                return;
            }

            ReadAndWriteParamsSet saved_params;
            try
            {
                using (Stream stream = new FileStream(file_name, FileMode.Open, FileAccess.Read))
                {
                    // BinaryFormatter rebuilds the saved object without running this constructor,
                    // so reading does not recurse into another ReadParams; a wrong type fails the
                    // cast inside the try.
                    saved_params = (ReadAndWriteParamsSet)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception)
            {
                // Nothing is copied before this point, so any read or cast error keeps the full
                // set of defaults rather than a half-loaded one; the fields are copied afterwards
                // because deserialisation cannot replace this object itself.
                return;
            }//endtry

            _GraphicsCaptionParams = saved_params._GraphicsCaptionParams;
            _ScaleParams = saved_params._ScaleParams;
            _CakeSetParams = saved_params._CakeSetParams;
            _CompassParams = saved_params._CompassParams;
            _PublicSetParams = saved_params._PublicSetParams;
            _HYMJSetParams = saved_params._HYMJSetParams;
            _DBGZSetParams = saved_params._DBGZSetParams;
            _YXHDSetParams = saved_params._YXHDSetParams;
            _DCXSetParams = saved_params._DCXSetParams;
        }

        private static string GetParamsFilePath()
        {
            // Application.StartupPath is the executable's folder, so saving needs write access
            // there.
            return Path.Combine(Application.StartupPath, ParamsFileName);
        }

        /// <summary>
        /// 默认参数
        /// </summary>
        private void SetDefaultParams()
        {
            _GraphicsCaptionParams.GraphicsCaption = "";
            _GraphicsCaptionParams.CaptionFont = new Font("宋体", 16, FontStyle.Bold);
            _GraphicsCaptionParams.CaptionColor = Color.Black;
            _GraphicsCaptionParams.ControlPaintX = 0.5f;
            _GraphicsCaptionParams.ControlPaintY = 0.06f;
            _GraphicsCaptionParams.IsShow = true;

            _ScaleParams.Scale = 10000;

            _CakeSetParams.Color_oil = Color.Red;
            _CakeSetParams.Color_water = Color.Blue;
            _CakeSetParams.Color_gas = Color.Yellow;
            _CakeSetParams.Color_ZS = Color.Green;
            _CakeSetParams.ShowType = 0;
            // K starts at 1 so that KvalueRecord.Production_to_R, which divides by K·π, has a
            // nonzero divisor; with K = 1, a production of π gives a radius of 1.
            _CakeSetParams.KvalueParams.K = 1;
            _CakeSetParams.KvalueParams.a = 1;
            _CakeSetParams.KvalueParams.scale = 1;
            _CakeSetParams.KvalueParams.ControlPaintX = 0.85f;
            _CakeSetParams.KvalueParams.ControlPaintY = 0.9f;

            _CompassParams.PerAngle = 15;

            _PublicSetParams = new WellParamRecord();
            _PublicSetParams.WellFont = new Font("宋体", 9);
            _PublicSetParams.WellFontColor = Color.Black;
            _PublicSetParams.Well_R = 5;
            _PublicSetParams.Color_oilWell = Color.Red;
            _PublicSetParams.Color_waterWell = Color.Blue;
            _PublicSetParams.Color_gasWell = Color.Yellow;
            _PublicSetParams.Color_ZSWell = Color.Green;
            _PublicSetParams.CanDrag = false;
            _PublicSetParams.IsShowRemarks = true;
            //井别 -> 颜色（ToArgb 的整数）
            _PublicSetParams.DefaultColor = new Dictionary<string, string>();
            _PublicSetParams.DefaultColor.Add("油井", Color.Red.ToArgb().ToString());
            _PublicSetParams.DefaultColor.Add("采油井", Color.Red.ToArgb().ToString());
            _PublicSetParams.DefaultColor.Add("生产井", Color.Red.ToArgb().ToString());
            _PublicSetParams.DefaultColor.Add("注水井", Color.Blue.ToArgb().ToString());
            _PublicSetParams.DefaultColor.Add("注气井", Color.Yellow.ToArgb().ToString());
            _PublicSetParams.DefaultColor.Add("观察井", Color.Green.ToArgb().ToString());

            // Only the HYMJ record defaults to closed; all four start visible with a white brush
            // and FillType 0.
            _HYMJSetParams = NewSubsidiaryLinesParams(Color.Red, 2, DashStyle.Solid, true);
            _DBGZSetParams = NewSubsidiaryLinesParams(Color.SaddleBrown, 1, DashStyle.Solid, false);
            _YXHDSetParams = NewSubsidiaryLinesParams(Color.Green, 1, DashStyle.Dash, false);
            _DCXSetParams = NewSubsidiaryLinesParams(Color.Black, 2, DashStyle.Solid, false);
        }

        private static SubsidiaryLinesSetParaRecord NewSubsidiaryLinesParams(Color pen_color, float pen_width, DashStyle line_type, bool is_closed)
        {
            SubsidiaryLinesSetParaRecord record = new SubsidiaryLinesSetParaRecord();
            record.IsVisible = true;
            record.PenColor = pen_color;
            record.PenWidth = pen_width;
            // The DashStyle is stored as its int value (Solid 0, Dash 1), which matches the item
            // indices in SetFillTypeForm's line-type combo.
            record.LineType = (int)line_type;
            record.BrushColor = Color.White;
            record.FillType = 0;
            record.IsClosed = is_closed;
            return record;
        }
    }
}
