/*
 * Draws one well body on the shared canvas: a well-head line, an inner column bounded by two
 * vertical lines, layer bands on both sides, logging curves inside the column, and a header above
 * with the well title and one scale row per visible curve. Sizes come from the owning
 * MultiWellContrastContainer's zoom_scale and max_well_depth, so every well drawn in that
 * container grows or shrinks together when the mouse wheel changes them. Repaint stores the edge
 * points that GetLayerRectangle later reads, so layer rectangles are meaningful only after a
 * paint.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace VELVEMEX
{
    /// <summary>
    /// 井身结构图，绘制一个井身模型
    /// </summary>
    [Serializable]
    class ShapeWellBodyInFence : ShapeBase
    {
        /// <summary>
        /// Body width at zoom 1; the side bands, inner column and header width all scale from it.
        /// </summary>
        const float c_source_wellbody_width = 220;

        /// <summary>
        /// Drawing height given to a depth equal to the container's max_well_depth at zoom 1.
        /// </summary>
        const float c_source_wellbody_height = 300;

        /// <summary>
        /// Recomputed on each Repaint and reused when the curves, header and bounds are drawn.
        /// </summary>
        private float well_width;

        private float well_heigth;

        /// <summary>
        /// The four edge points are set in Repaint and read by GetLayerRectangle; the outer pair
        /// marks the ends of the well-head line.
        /// </summary>
        private PointF left_point;

        private PointF right_point;

        /// <summary>
        /// Top of the left inner line, placed 0.2 of the width left of the centre.
        /// </summary>
        private PointF second_left_point;

        private PointF second_right_point;

        /// <summary>
        /// Supplies the layers, TopSyds, WellDepth and Wellid read throughout this class.
        /// </summary>
        private WellsConnectDataRecord well_connect_data;

        /// <summary>
        /// Found by Wellid in the constructor; supplies the start position and the header title.
        /// </summary>
        WellsDataRecord well_data;

        //部分连井剖面图的代码
        public LaysDataRecord[] Layers
        {
            get
            {
                // Null when no connect data was given.
                if (well_connect_data != null)
                {
                    return well_connect_data.ArrayLaysData;
                }

                return null;
            }
        }
      
        /// <summary>
        /// 井名称
        /// </summary>
        public string WellName
        {
            get
            {
                // Null if the container was not a MultiWellContrastContainer, because well_data
                // is then never assigned.
                return well_data.WellID;
            }
        }

        /// <summary>
        /// 连井剖面图的构造器
        /// </summary>
        /// <param name="container"></param>
        /// <param name="well_connect_data"></param>
        public ShapeWellBodyInFence(ContainerBase container, WellsConnectDataRecord well_connect_data)
            : base()
        {
            this.ShapeName = "ShapeWellBodyInFence";
            // Takes the canvas held by the global shape manager, so this shape draws on the same
            // surface as the others.
            this.Canvas = GlobleManager.shape_manager.canvas;
            this.CanDrag = true;
            this.IsLogicCoord = false;
            this.IsProcessMouseWheel = true;
            this.Font = new Font("宋体", 10, FontStyle.Regular);
            this.Container = container;
            this.well_connect_data = well_connect_data;

            // well_data is only looked up through a fence container; with any other container it
            // stays empty and the well is placed at (0,0).
            MultiWellContrastContainer fence_container = container as MultiWellContrastContainer;

            if (fence_container != null)
            {
                // The indexer is used without a key check, so a Wellid missing from WellsDataArray
                // throws.
                this.well_data = fence_container.WellsDataArray[this.well_connect_data.Wellid];
            }

            // SJX and SJY are stored as they are, with no Logic_to_Physics step, and Repaint then
            // converts ControlPoint with Physics_to_Logic.
            PointF tmp_point = new PointF(well_data.SJX, well_data.SJY);
            this.ControlPoint = tmp_point;
        }

        /// <summary>
        /// GetRelativeWellDepth
        /// </summary>
        /// <param name="well_depth"></param>
        /// <returns></returns>
        public float GetRelativeWellDepth(float well_depth)
        {
            // Maps a depth span to drawing height as 300 / max_well_depth × depth × zoom_scale;
            // for example max 2000, depth 500 and zoom 1.2 give 90. Returns 0 for any other
            // container, and a zero max_well_depth gives infinity or NaN under float rules.
            MultiWellContrastContainer connect_well_fence_container = this.Container as MultiWellContrastContainer;

            if (connect_well_fence_container != null)
            {
                float zoom_scale = connect_well_fence_container.zoom_scale;
                float result = c_source_wellbody_height / connect_well_fence_container.max_well_depth * well_depth * zoom_scale;

                return result;
            }
            return 0f;
        }

        /// <summary>
        /// GetLayer
        /// </summary>
        /// <param name="layer_name"></param>
        /// <returns></returns>
        public LaysDataRecord GetLayer(string layer_name)
        {
                // Matches xcname only; the first match wins, and null is returned when none
                // matches.
                for (int i = 0; i < well_connect_data.ArrayLaysData.Length; i++)
                {
                    LaysDataRecord wellLayerParaTmp = well_connect_data.ArrayLaysData[i];
                    if (wellLayerParaTmp.xcname == layer_name)
                    {
                        return wellLayerParaTmp;
                    }
                }
            
            return null;
        }

        /// <summary>
        /// GetLayerRectangle
        /// </summary>
        /// <param name="layer_name"></param>
        /// <returns></returns>
        public bool GetLayerRectangle(string layer_name, out RectangleF left, out RectangleF right)
        {
            // Both outputs stay empty when no layer matches.
            left = right = RectangleF.Empty;
            
            // Uses the edge points from the latest Repaint; before the first paint they are all
            // (0,0), so both rectangles have zero width.
            for (int i = 0; i < well_connect_data.ArrayLaysData.Length; i++)
            {
                LaysDataRecord wellLayerParaTmp = well_connect_data.ArrayLaysData[i];
                if (wellLayerParaTmp.xcname == layer_name)
                {
                    // The top offset is measured from TopSyds, so a layer starting at TopSyds
                    // begins on the well-head line.
                    float rect_x = GetRelativeWellDepth(wellLayerParaTmp.syds - well_connect_data.TopSyds);
                    float rect_height = GetRelativeWellDepth(wellLayerParaTmp.schd);
                    // The left band spans from left_point to second_left_point, and the right band
                    // spans from second_right_point to right_point.
                    RectangleF left_rect = new RectangleF(left_point.X, left_point.Y + rect_x, second_left_point.X - left_point.X, rect_height);
                    left = left_rect;

                    RectangleF right_rect = new RectangleF(second_right_point.X, second_right_point.Y + rect_x, right_point.X - second_right_point.X, rect_height);
                    right = right_rect;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Lays out and draws everything in one pass, then sets the shape's bounds last and calls
        /// base.Repaint.
        /// </summary>
        public override void  Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            Pen well_pen = new Pen(PenColor, this.PenWidth);

            //井口位置
            PointF well_head_point = this.ControlPoint;
            // Same point as ControlPoint, converted with Physics_to_Logic to give the drawing
            // position of the well head.
            PointF control_point = new PointF(well_head_point.X, this.ControlPoint.Y);
            GlobleManager.shape_manager.Physics_to_Logic(ref control_point);

            //缩放因子
            float zoom_scale = 1;
            
            // A zoom of 1 is kept for any other container, although GetRelativeWellDepth then
            // gives every depth zero height.
            MultiWellContrastContainer connect_well_fence_container = this.Container as MultiWellContrastContainer;

            if (connect_well_fence_container != null)
            {
                zoom_scale = connect_well_fence_container.zoom_scale;
            }

            // At zoom 1 the width is 220, the outer edges sit ±110 from the centre and the inner
            // lines sit ±44, leaving side bands 66 wide and an inner column 88 wide.
            well_width = c_source_wellbody_width * zoom_scale;
            well_heigth = GetRelativeWellDepth(well_connect_data.WellDepth);
            
            left_point = new PointF(control_point.X - well_width * 0.5f, control_point.Y);
            right_point = new PointF(control_point.X + well_width * 0.5f, control_point.Y);
            second_left_point = new PointF(control_point.X - well_width * 0.2f, control_point.Y);
            second_right_point = new PointF(control_point.X + well_width * 0.2f, control_point.Y);

            this.Canvas.graphics.DrawLine(well_pen, left_point, right_point);
            
            // Both inner lines run down from the head by well_heigth.
            PointF left_pointF = PointF.Add(second_left_point, new SizeF(0f, well_heigth));
            this.Canvas.graphics.DrawLine(well_pen, second_left_point, left_pointF);
            PointF right_pointF = PointF.Add(second_right_point, new SizeF(0f, well_heigth));
            this.Canvas.graphics.DrawLine(well_pen, second_right_point, right_pointF);

            // Each layer gets a band at the same depth on both sides, labelled with xcname on each
            // side.
            for (int i = 0; i < well_connect_data.ArrayLaysData.Length; i++)
            {
                LaysDataRecord wellLayerParaTmp = well_connect_data.ArrayLaysData[i];
                float rect_x = GetRelativeWellDepth(wellLayerParaTmp.syds - well_connect_data.TopSyds);
                float rect_height = GetRelativeWellDepth(wellLayerParaTmp.schd);
                RectangleF left_rect = new RectangleF(left_point.X, left_point.Y + rect_x, second_left_point.X - left_point.X, rect_height);
                RectangleF right_rect = new RectangleF(second_right_point.X, second_right_point.Y + rect_x, right_point.X - second_right_point.X, rect_height);

                // Bands are filled with the container's colour for the layer name only when the
                // container is a MultiWellContrastContainer; otherwise they are only labelled.
                if(connect_well_fence_container != null)
                {
                    this.Canvas.graphics.FillRectangle(new SolidBrush(connect_well_fence_container.ColorOfLayer(wellLayerParaTmp.xcname)), left_rect);
                    this.Canvas.graphics.FillRectangle(new SolidBrush(connect_well_fence_container.ColorOfLayer(wellLayerParaTmp.xcname)), right_rect);
                }

                OwnerTextHandler.DrawCenterText(this.Canvas.graphics, wellLayerParaTmp.xcname, this.Font, Color.Black, left_rect);
                OwnerTextHandler.DrawCenterText(this.Canvas.graphics, wellLayerParaTmp.xcname, this.Font, Color.Black, right_rect);
            }

            //画绘制测井曲线
            IList<LoggingCurveConfig> visibleLogCurveList = LoggingCurveManager.Instance.GetVisibleLoggingCurveConfigList();

            // Every visible curve is drawn in the inner column; the value range maps LeftValue to
            // RightValue across the column and TopSyds over WellDepth down it.
            for (int i = 0; i < visibleLogCurveList.Count; i++)
            {
                LoggingCurveConfig logCurveConfig = visibleLogCurveList[i];

                RectangleF region = new RectangleF(this.second_left_point, new SizeF(this.second_right_point.X - this.second_left_point.X, this.well_heigth));

                RectangleF valueRange = new RectangleF(logCurveConfig.LeftValue,
                                                    this.well_connect_data.TopSyds,
                                                    logCurveConfig.RightValue - logCurveConfig.LeftValue,
                                                    this.well_connect_data.WellDepth);

                // A curve that has no data for this well is skipped.
                LoggingCurve loggingCurve = LoggingCurveManager.Instance.GetLoggingCurve(this.well_connect_data.Wellid, logCurveConfig.Name);

                if (loggingCurve != null)
                {
                    loggingCurve.DrawLoggingCurve(this.Canvas.graphics, region, valueRange, logCurveConfig);
                }
            }

            //画绘制曲线细节
            Font headerFont = new Font("宋体", 8);
            // Each header row is twice the height of "A" in the 8-point font, with the top half
            // holding the name and the bottom half the scale.
            RectangleF sampleTextBounds = OwnerTextHandler.MeasureText(this.Canvas.graphics, "A", headerFont, new PointF());
            float headerHeight = sampleTextBounds.Height * 2;

            // The header is 30 units for the title plus one row per visible curve, for example 30
            // + 2 × 24 = 78 for two curves with a 12-high "A". It sits directly above the well
            // head.
            float topAreaHeight = 30 + headerHeight * visibleLogCurveList.Count;

            RectangleF topContainBounds = new RectangleF(this.left_point.X, this.left_point.Y - topAreaHeight, this.well_width, topAreaHeight);

            RectangleF titleBounds = new RectangleF(topContainBounds.X, topContainBounds.Y, this.well_width, 30);

            // The title comes from well_data.WellID.
            OwnerTextHandler.DrawCenterText(this.Canvas.graphics, this.well_data.WellID, new Font("宋体", 12), Color.Black, titleBounds);

            for (int i = 0; i < visibleLogCurveList.Count; i++)
            {
                LoggingCurveConfig logCurveConfig = visibleLogCurveList[i];

                // Row i sits 30 + i rows below the header top and spans the inner column.
                RectangleF logCurveBounds = new RectangleF(this.second_left_point.X, topContainBounds.Y + 30 + headerHeight * i,
                                                           this.second_right_point.X - this.second_left_point.X, headerHeight);

                this.Canvas.graphics.DrawRectangle(well_pen, logCurveBounds.X, logCurveBounds.Y, logCurveBounds.Width, logCurveBounds.Height);

                RectangleF nameBounds = new RectangleF(logCurveBounds.X, logCurveBounds.Y, logCurveBounds.Width, headerHeight / 2);

                OwnerTextHandler.DrawCenterText(this.Canvas.graphics, logCurveConfig.Name, headerFont, logCurveConfig.Color, nameBounds);

                RectangleF scaleContainBounds = new RectangleF(logCurveBounds.X, logCurveBounds.Y + nameBounds.Height, logCurveBounds.Width, headerHeight / 2);

                RectangleF leftValueBounds = OwnerTextHandler.MeasureText(this.Canvas.graphics, logCurveConfig.LeftValue.ToString(), headerFont, new PointF());

                RectangleF rightValueBounds = OwnerTextHandler.MeasureText(this.Canvas.graphics, logCurveConfig.RightValue.ToString(), headerFont, new PointF());

                // The left value is placed at the row's left edge and the right value flush with
                // its right edge; the line then joins them at mid height.
                leftValueBounds.Location = new PointF(scaleContainBounds.X, scaleContainBounds.Y);

                rightValueBounds.Location = new PointF(scaleContainBounds.X + scaleContainBounds.Width - rightValueBounds.Width, scaleContainBounds.Y);

                OwnerTextHandler.DrawCenterText(this.Canvas.graphics, logCurveConfig.LeftValue.ToString(), headerFont, logCurveConfig.Color, leftValueBounds);
                OwnerTextHandler.DrawCenterText(this.Canvas.graphics, logCurveConfig.RightValue.ToString(), headerFont, logCurveConfig.Color, rightValueBounds);

                this.Canvas.graphics.DrawLine(new Pen(logCurveConfig.Color), new PointF(leftValueBounds.X + leftValueBounds.Width, leftValueBounds.Y + leftValueBounds.Height / 2),
                                                                             new PointF(rightValueBounds.X, rightValueBounds.Y + rightValueBounds.Height / 2));
            }

            // The side header boxes span all curve rows below the title, so with no visible curves
            // they have zero height.
            RectangleF wellBodyHeadBounds1 = new RectangleF(this.left_point.X, topContainBounds.Y + 30, this.second_left_point.X - this.left_point.X, topContainBounds.Height - titleBounds.Height);

            OwnerTextHandler.DrawCenterText(this.Canvas.graphics, "层位", Font, Color.Black, wellBodyHeadBounds1);
            this.Canvas.graphics.DrawRectangle(well_pen, wellBodyHeadBounds1.X, wellBodyHeadBounds1.Y, wellBodyHeadBounds1.Width, wellBodyHeadBounds1.Height);

            RectangleF wellBodyHeadBounds2 = new RectangleF(this.second_right_point.X, topContainBounds.Y + 30, this.right_point.X - this.second_right_point.X, topContainBounds.Height - titleBounds.Height);

            OwnerTextHandler.DrawCenterText(this.Canvas.graphics, "层位", Font, Color.Black, wellBodyHeadBounds2);
            this.Canvas.graphics.DrawRectangle(well_pen, wellBodyHeadBounds2.X, wellBodyHeadBounds2.Y, wellBodyHeadBounds2.Width, wellBodyHeadBounds2.Height);

            // The bounds cover header and body together, from the header top down to the bottom of
            // the inner lines.
            this.Rectangle = new RectangleF(this.left_point.X, this.left_point.Y - topContainBounds.Height, this.well_width, this.well_heigth + topContainBounds.Height);
            this.RectangleSource = Rectangle;

            // Called only after Rectangle and RectangleSource are set.
            base.Repaint(Graphic);
        }

        public override void OnMouseWheel(object sender, MouseEventArgs e)
        {
            // A zero delta changes nothing.
            if (e.Delta != 0)
            {
                MultiWellContrastContainer connect_well_fence_container = this.Container as MultiWellContrastContainer;

                if (connect_well_fence_container != null)
                {
                    // Steps are 0.1 on the container's shared zoom_scale: down only while above
                    // 0.4 and up only while below 10. With float rounding, the value stays between
                    // about 0.3 and about 10.1.
                    if (e.Delta < 0)
                    {
                        if (connect_well_fence_container.zoom_scale > 0.4f)
                        {
                            connect_well_fence_container.zoom_scale -= 0.1f;
                        }
                    }
                    else
                    {
                        if (connect_well_fence_container.zoom_scale < 10)
                        {
                            connect_well_fence_container.zoom_scale += 0.1f;
                        }
                    }
                    // Invalidating the canvas's parent repaints the wells at the new scale.
                    this.Canvas.parent.Invalidate();
                }
            }
        }
    }
}
