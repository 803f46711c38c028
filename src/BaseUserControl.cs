/*
 * Base for layer-parameter panels: derived controls lay out label/editor rows with AddRow, build
 * colour pickers with ColorButton, and call RePaintGraphics after writing parameters so the shared
 * shape manager rebuilds its shapes and redraws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 图层参数设置窗体的基类（显示在“图层管理”的参数面板中）
    /// </summary>
    public class BaseUserControl : UserControl
    {
        /// <summary>
        /// 参数写回 AllParamsSet 后按新参数重建图形并重画；图层的次序和显示状态保持不变
        /// </summary>
        protected void RePaintGraphics()
        {
            ShapeManager sm = GlobleManager.shape_manager;
            // Before any shape manager exists there is nothing to rebuild or redraw.
            if (sm == null)
                return;
            // Visible layers are captured before CreateShapes so the same set can be reassigned to
            // PictureLaysList afterwards.
            List<string> lays = new List<string>();
            foreach (ContainerBase cb in sm.ContainerControl)
            {
                if (cb.IsVisible)
                    lays.Add(cb.GraphicType);
            }
            sm.CreateShapes("");
            sm.PictureLaysList = lays;
            sm.canvas.parent.Invalidate();
        }

        /// <summary>
        /// 参数面板中的一行：左边标签，右边编辑控件
        /// </summary>
        protected void AddRow(string caption, Control editor)
        {
            // Each AddRow adds two controls, so Count/2 is the row index: the third row (Count 4)
            // sits at 8+2·28=64. Controls added by other means shift this count.
            int top = 8 + this.Controls.Count / 2 * 28;
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(8, top + 3);
            label.AutoSize = true;
            editor.Location = new Point(90, top);
            editor.Width = 100;
            this.Controls.Add(label);
            this.Controls.Add(editor);
        }

        /// <summary>
        /// 颜色按钮：背景色即当前颜色，点击选色，选定后调用 changed
        /// </summary>
        protected Button ColorButton(Color color, EventHandler changed)
        {
            Button button = new Button();
            button.FlatStyle = FlatStyle.Flat;
            button.BackColor = color;
            button.Click += delegate(object sender, EventArgs e)
            {
                ColorDialog dlg = new ColorDialog();
                // The dialog starts at the current colour; on Cancel the button keeps its colour
                // and changed is not called.
                dlg.Color = button.BackColor;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    button.BackColor = dlg.Color;
                    changed(button, e);
                }
            };
            return button;
        }
    }
}
