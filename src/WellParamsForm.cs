/*
 * Builds a settings panel that edits the shared well-map parameters: a drag checkbox, plus one
 * color button for each well type key in PublicSetParams.DefaultColor. Each handler reads
 * PublicSetParams, changes one field, assigns the record back, and then calls RePaintGraphics, so
 * the edit is both stored and redrawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 井位图参数设置：井可否拖动、各井别的颜色（AllParamsSet.PublicSetParams）
    /// </summary>
    public class WellParamsForm : BaseUserControl
    {
        private CheckBox checkCanDrag = new CheckBox();

        public WellParamsForm()
        {
            WellParamRecord param = GlobleManager.shape_manager.AllParamsSet.PublicSetParams;
            checkCanDrag.Checked = param.CanDrag;
            checkCanDrag.CheckedChanged += new EventHandler(checkCanDrag_CheckedChanged);
            AddRow("可拖动", checkCanDrag);
            foreach (string jb in new List<string>(param.DefaultColor.Keys))
            {
                // A fresh local for each iteration gives each color delegate its own well type
                // instead of a shared loop variable.
                string well_type = jb;
                AddRow(well_type, ColorButton(GlobleManager.ToColor(param.DefaultColor[well_type]), delegate(object sender, EventArgs e)
                {
                    WellParamRecord p = GlobleManager.shape_manager.AllParamsSet.PublicSetParams;
                    // The color is stored as the text form of its ARGB integer.
                    p.DefaultColor[well_type] = ((Button)sender).BackColor.ToArgb().ToString();
                    GlobleManager.shape_manager.AllParamsSet.PublicSetParams = p;
                    RePaintGraphics();
                }));
            }
        }

        private void checkCanDrag_CheckedChanged(object sender, EventArgs e)
        {
            WellParamRecord p = GlobleManager.shape_manager.AllParamsSet.PublicSetParams;
            p.CanDrag = checkCanDrag.Checked;
            GlobleManager.shape_manager.AllParamsSet.PublicSetParams = p;
            RePaintGraphics();
        }
    }
}
