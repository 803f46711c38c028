/*
 * Builds a caption whose text is rebuilt on every read of Content. The parts come from the layer
 * manager's SelectorInfo fields, each switched on by a Show flag, and are followed by DefaultText.
 * The constructor places the caption between a rectangle's top-left and bottom-right points.
 * Mouse-up and property edits both call shape_layer.WriteParameter, so the layer's stored
 * parameters follow each change.
 */
using System;
using Utilities.Geometry;
using Utilities.Transform;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Utilities.Drawing;
using System.Windows.Forms;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class Caption : Text
    {
        /// <summary>
        /// Each Show flag switches on one part of the text built by GetCaptionText, and every flag
        /// starts as true.
        /// </summary>
        bool show_dw = true;
        [DisplayName("显示单位")]
        [CategoryAttribute("标题")]
        public bool ShowDW
        {
            get { return show_dw; }
            set { show_dw = value; }
        }
        bool show_qk = true;
        [CategoryAttribute("标题")]
        [DisplayName("显示区块")]
        public bool ShowQK
        {
            get { return show_qk; }
            set { show_qk = value; }
        }

        bool show_cw = true;
        [CategoryAttribute("标题")]
        [DisplayName("显示层位")]
        public bool ShowCW
        {
            get { return show_cw; }
            set { show_cw = value; }
        }

        bool show_ny = true;
        [DisplayName("显示年月")]
        [CategoryAttribute("标题")]
        public bool ShowNY
        {
            get { return show_ny; }
            set { show_ny = value; }
        }
        bool show_jdmc = true;
        [DisplayName("显示节点名称")]
        [CategoryAttribute("标题")]
        public bool ShowJDMC
        {
            get { return show_jdmc; }
            set { show_jdmc = value; }
        }

        bool show_mrz = true;
        [DisplayName("显示默认值")]
        [CategoryAttribute("标题")]
        public bool ShowMRZ
        {
            get { return show_mrz; }
            set { show_mrz = value; }
        }

        /// <summary>
        /// This text is appended last, and only when ShowMRZ is set; with every flag false the
        /// caption text is an empty string.
        /// </summary>
        string default_text = "图";
        [DisplayName("默认值")]
        [CategoryAttribute("标题")]
        public string DefaultText
        {
            get { return default_text; }
            set { default_text = value; }
        }

        [DisplayName("显示内容")]
        [CategoryAttribute("Text")]
        public override string Content
        {
            // Each read rebuilds content through GetCaptionText, so a value stored by the setter,
            // including the constructor's text argument, is replaced on the next read.
            get
            {
                GetCaptionText();
                return content;
            }
            set
            {
                content = value;
            }
        }

        public Caption(ShapeLayer shape_layer, string text, Font font, Color color, double angle, Utilities.Geometry.Rectangle rect)
            : base(shape_layer)
        {

            Content = text; //字符串赋值
            this.Font = font; //字体
            this.FontColor = color;  //字体颜色
            Angle = angle; //字体角度
            // Top-left is added before bottom-right, so they become control points 0 and 1 in that
            // order.
            this.Add(rect.LeftTop); //起始点
            this.Add(rect.RightBottom); //终止点
        }

        /// <summary>
        /// Joins the enabled parts with no separators, in the fixed order DW, QK with its literal
        /// suffix, CW, NY, JDMC, then default_text. Any enabled part other than the default text
        /// needs shape_layer, its ShapeManager, Manager and SelectorInfo to be non-null.
        /// </summary>
        private void GetCaptionText()
        {
            string str = "";

            if (ShowDW)
            {
                str += shape_layer.ShapeManager.Manager.SelectorInfo.DW;
            }
            if (ShowQK)
            {
                str += shape_layer.ShapeManager.Manager.SelectorInfo.QK + "井区";
            }
            if (ShowCW)
            {
                str += shape_layer.ShapeManager.Manager.SelectorInfo.CW;
            }
            if (ShowNY)
            {
                str += shape_layer.ShapeManager.Manager.SelectorInfo.NY;
            }
            if (ShowJDMC)
            {
                str += shape_layer.ShapeManager.Manager.SelectorInfo.JDMC;
            }
            if (ShowMRZ)
            {
                str += default_text;
            }
            content = str;
        }
        public override bool OnMouseUp(object sender, MouseEventArgument e)
        {
            // Writes the layer parameters first, then lets Text handle the mouse-up and returns
            // its result.
            shape_layer.WriteParameter();
            return base.OnMouseUp(sender, e);
        }
        public override void PropertyChanged(string property_name)
        {
            // The base handles the change first, so the write that follows includes the updated
            // property.
            base.PropertyChanged(property_name);
            shape_layer.WriteParameter();
        }
    }
}
