/*
 * Manager ties one form to a ShapeManager and a DataManager, which the constructor builds in that
 * order and hands this Manager to. It also holds the current node name and graphics type strings,
 * plus a pen, brush and font that callers set and read. The form, the two sub-managers and the
 * selector info are read-only from outside; only the strings, drawing objects and the dictionary
 * can be replaced.
 */
using System.Collections.Generic;

namespace VELVEMEX.ShapeFramework
{
    using System;
    using System.Windows.Forms;
    using Utilities.Drawing;

    [Serializable]
    public class Manager
   {
        private string node_name = "";
        private string graphics_type = "";
        /// <summary>父容器</summary>
        [NonSerialized]
        private MainForm parent_control = null;
        /// <summary>数据管理器</summary>
        private DataManager data_manager = null;
        /// <summary>图形管理器</summary>
        private ShapeManager shape_manager = null;
        /// <summary>
        /// Static, so every Manager shares one map; setting SjyidToTableNameList on any instance
        /// replaces it for all of them.
        /// </summary>
        public static Dictionary<string, string> sjyid2tablenamelist;

        public MainForm MainForm {
            get { return parent_control; }
        }

        public DataManager DataManager {
            get { return data_manager; }
        }

        public ShapeManager ShapeManager {
            get { return shape_manager; }
        }

        public string NodeName {
            get {
                return this.node_name;
            }
            set {
                this.node_name = value;
            }
        }

        public string GraphicsType {
            get {
                return this.graphics_type;
            }
            set {
                this.graphics_type = value;
            }
        }

        public SelectorInfo SelectorInfo {
            // Reads through the form reference, which is marked NonSerialized and so is not
            // restored when a Manager is deserialized.
            get { return this.MainForm.selector_info; }
        }
        public Dictionary<string, string> SjyidToTableNameList {
            get { return Manager.sjyid2tablenamelist; }
            set { Manager.sjyid2tablenamelist = value; }
        }
        private Pen pen;
        private Brush brush;
        private System.Drawing.Font font;
        public Pen Pen {
            get { return this.pen; }
            set { this.pen = value; }
        }
        public Brush Brush {
            get { return this.brush; }
            set { this.brush = value; }
        }
        public System.Drawing.Font Font {
            get { return this.font; }
            set { this.font = value; }
        }

        public Manager(MainForm parent_control, System.Windows.Forms.Control control)
        {
            this.parent_control = parent_control;
            // Both sub-managers receive this Manager, so each can reach the form and the other one
            // through its properties.
            this.shape_manager = new ShapeManager(this, control);
            this.data_manager = new DataManager(this);
        }
   }
}
