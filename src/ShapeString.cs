/*
 * Holds text items, each placed at its own physical point, and draws every item at its logic
 * position using the shape's Font and BrushColor. The point and text lists are filled together by
 * AddText, so each index pairs one position with one string. The positions are copied before
 * mapping, and the mapping is skipped under the identity transform.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace VELVEMEX
{
    [Serializable]
    class ShapeString:ShapeBase
    {
        List<PointF> point_list = new List<PointF>();
        List<string> text_list = new List<string>();


        public ShapeString()
        {

        }
        /// <summary>
        /// Adding to both lists together keeps them the same length, which Repaint relies on when
        /// it indexes text_list by point index.
        /// </summary>
        public void AddText(PointF point,string Text)
        {
            point_list.Add(point);
            text_list.Add(Text);
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            List<PointF> tmpPoints = new List<PointF>(point_list.Count);
            for (int i = 0; i < point_list.Count; i++)
            {
                tmpPoints.Add(point_list[i]);
            }
            if (!GlobleManager.shape_manager.GetCurrentTransformMatrix().IsIdentity)
            {
                GlobleManager.shape_manager.Physics_to_Logic(tmpPoints);
            }

            Brush trush = new SolidBrush(BrushColor);
            for (int i = 0; i < tmpPoints.Count; i++)
            {
                Graphic.DrawString(text_list[i], Font, trush, tmpPoints[i], new StringFormat());
            }
        }
    }
}
