/*
 * Draws one well body for the multi-well comparison on the shared canvas: a well-head line, an
 * inner column for logging curves, thickness values in the left bands, layer names in the right
 * bands, and a header with the title and one scale row per visible curve. Sizes come from the
 * owning MultiWellContrastContainer's zoom_scale and max_well_depth, which the mouse wheel changes
 * for the whole container. The constructor converts the well position from logic to physical
 * coordinates and Repaint converts it back. Repaint also stores the edge points that
 * GetLayerRectangle reads.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace VELVEMEX
{
    /// <summary>
    /// 多井对比图，绘制一个井身模型
    /// </summary>
    [Serializable]
    class ShapeWellBodyInMutiWell : ShapeBase
    {
        /// <summary>
        /// Body width at zoom 1; the outer edges sit ±90 from the centre and the inner lines ±45.
        /// </summary>
        const float c_source_wellbody_width = 180;

        /// <summary>
        /// Drawing height given to a depth equal to max_well_depth at zoom 1.
        /// </summary>
        const float c_source_wellbody_height = 300;

        private float well_width;

        private float well_heigth;

        /// <summary>
        /// The four edge points are recomputed on each Repaint and reused by GetLayerRectangle.
        /// </summary>
        private PointF left_point;

        private PointF right_point;

        private PointF second_left_point;

        private PointF second_right_point;

        /// <summary>
        /// Supplies the layers, TopSyds, WellDepth and Wellid read throughout this class.
        /// </summary>
        private WellsConnectDataRecord well_connect_data;

        /// <summary>
        /// Assigned only when Wellid is a key of WellsDataArray; supplies XDX, XDY and the header
        /// title.
        /// </summary>
        WellsDataRecord well_data;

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
                // Null when the container is not a MultiWellContrastContainer or the Wellid is not
                // in WellsDataArray.
                return well_data.WellID;
            }
        }

        /// <summary>
        /// 多井对比图的构造器
        /// </summary>
        /// <param name="container"></param>
        /// <param name="well_connect_data"></param>
        public ShapeWellBodyInMutiWell(ContainerBase container, WellsConnectDataRecord well_connect_data)
            : base()
        {
            this.ShapeName = "ShapeWellBodyInMutiWell";
            // Shares the global shape manager's canvas with other shapes.
            this.Canvas = GlobleManager.shape_manager.canvas;
            this.CanDrag = true;
            this.IsLogicCoord = false;
            this.IsProcessMouseWheel = true;
            this.Font = new Font("宋体", 10, FontStyle.Regular);
            this.Container = container;
            this.well_connect_data = well_connect_data;

            MultiWellContrastContainer multiWellContrastContainer = container as MultiWellContrastContainer;

            if (multiWellContrastContainer != null)
            {
                // A missing Wellid leaves well_data empty, and the well is then placed at the
                // canvas origin.
                if (multiWellContrastContainer.WellsDataArray.ContainsKey(this.well_connect_data.Wellid))
                {
                    this.well_data = multiWellContrastContainer.WellsDataArray[this.well_connect_data.Wellid];
                }
            }

            // XDX and XDY go through Logic_to_Physics to become ControlPoint, and Repaint converts
            // them back with Physics_to_Logic, so drawing starts from the logic position.
            PointF tmp_point = new PointF(well_data.XDX, well_data.XDY);
            GlobleManager.shape_manager.Logic_to_Physics(ref tmp_point);
            this.ControlPoint = tmp_point;
        }

        /// <summary>
        /// GetRelativeWellDepth
        /// </summary>
        /// <param name="well_depth"></param>
        /// <returns></returns>
        public float GetRelativeWellDepth(float well_depth)
        {
            // Height is 300 / max_well_depth × depth × zoom_scale; for example max 3000, depth 600
            // and zoom 1 give 60. Returns 0 outside a MultiWellContrastContainer, and a zero
            // max_well_depth gives infinity or NaN under float rules.
            MultiWellContrastContainer multiWellContrastContainer = this.Container as MultiWellContrastContainer;

            if (multiWellContrastContainer != null)
            {
                float zoom_scale = multiWellContrastContainer.zoom_scale;
                float result = c_source_wellbody_height / multiWellContrastContainer.max_well_depth * well_depth * zoom_scale;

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
                // Matches xcname only, unlike GetLayerRectangle, which also accepts xcname_alias;
                // the first match wins.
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

            // Relies on the edge points from the latest Repaint; before any paint they are all
            // (0,0), giving zero-width rectangles.
            for (int i = 0; i < well_connect_data.ArrayLaysData.Length; i++)
            {
                LaysDataRecord wellLayerParaTmp = well_connect_data.ArrayLaysData[i];
                // The first layer whose alias or name equals layer_name is used.
                if (wellLayerParaTmp.xcname_alias == layer_name || wellLayerParaTmp.xcname == layer_name)
                {
                    // The offset is measured from TopSyds, so the top layer starts on the
                    // well-head line.
                    float rect_x = GetRelativeWellDepth(wellLayerParaTmp.syds - well_connect_data.TopSyds);
                    float rect_height = GetRelativeWellDepth(wellLayerParaTmp.schd);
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
        /// Lays out and draws everything, sets the bounds, and calls base.Repaint last.
        /// </summary>
        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;

            //井口位置
            PointF well_head_point = this.ControlPoint;
            // Same point as ControlPoint, turned back into the drawing position.
            PointF control_point = new PointF(well_head_point.X, this.ControlPoint.Y);
            GlobleManager.shape_manager.Physics_to_Logic(ref control_point);

            Pen well_pen = new Pen(PenColor, PenWidth);

            //缩放因子
            float zoom_scale = 1;

            // Zoom 1 is kept for any other container, although depths then map to zero height.
            MultiWellContrastContainer muti_well_contrast_container = this.Container as MultiWellContrastContainer;

            if (muti_well_contrast_container != null)
            {
                zoom_scale = muti_well_contrast_container.zoom_scale;
            }

            // At zoom 1 the side bands are 45 wide and the inner column 90 wide; at zoom 1.5 the
            // width is 270 and each side band is 67.5.
            well_width = c_source_wellbody_width * zoom_scale;
            well_heigth = GetRelativeWellDepth(well_connect_data.WellDepth);

            left_point = new PointF(control_point.X - well_width * 0.5f, control_point.Y);
            right_point = new PointF(control_point.X + well_width * 0.5f, control_point.Y);
            second_left_point = new PointF(control_point.X - well_width * 0.25f, control_point.Y);
            second_right_point = new PointF(control_point.X + well_width * 0.25f, control_point.Y);

            this.Canvas.graphics.DrawLine(well_pen, left_point, right_point);

            // Both inner lines run down from the head by well_heigth.
            PointF left_pointF = PointF.Add(second_left_point, new SizeF(0f, well_heigth));
            this.Canvas.graphics.DrawLine(well_pen, second_left_point, left_pointF);
            PointF right_pointF = PointF.Add(second_right_point, new SizeF(0f, well_heigth));
            this.Canvas.graphics.DrawLine(well_pen, second_right_point, right_pointF);


            // Each layer gets a band at the same depth on both sides, filled with the container's
            // colour for its xcname when the container is a MultiWellContrastContainer.
            for (int i = 0; i < well_connect_data.ArrayLaysData.Length; i++)
            {
                LaysDataRecord wellLayerParaTmp = well_connect_data.ArrayLaysData[i];
                float rect_x_offset = GetRelativeWellDepth(wellLayerParaTmp.syds - well_connect_data.TopSyds);
                float rect_height = GetRelativeWellDepth(wellLayerParaTmp.schd);
                RectangleF left_rect = new RectangleF(left_point.X, left_point.Y + rect_x_offset, second_left_point.X - left_point.X, rect_height);
                RectangleF right_rect = new RectangleF(second_right_point.X, second_right_point.Y + rect_x_offset, right_point.X - second_right_point.X, rect_height);

                if (muti_well_contrast_container != null)
                {
                    this.Canvas.graphics.FillRectangle(new SolidBrush(muti_well_contrast_container.ColorOfLayer(wellLayerParaTmp.xcname)), left_rect);
                    this.Canvas.graphics.FillRectangle(new SolidBrush(muti_well_contrast_container.ColorOfLayer(wellLayerParaTmp.xcname)), right_rect);
                }

                // The left band shows schd and the right band shows xcname, matching the "厚度" and
                // "层位" headers drawn below.
                OwnerTextHandler.DrawCenterText(this.Canvas.graphics, wellLayerParaTmp.schd.ToString(), this.Font, Color.Black, left_rect);
                OwnerTextHandler.DrawCenterText(this.Canvas.graphics, wellLayerParaTmp.xcname, this.Font, Color.Black, right_rect);
            }

            //画绘制测井曲线
            IList<LoggingCurveConfig> visibleLogCurveList = LoggingCurveManager.Instance.GetVisibleLoggingCurveConfigList();

            // Each visible curve is drawn in the inner column, mapping LeftValue to RightValue
            // across the column and TopSyds over WellDepth down it; curves with no data for this
            // Wellid are skipped.
            for (int i = 0; i < visibleLogCurveList.Count; i++)
            {
                LoggingCurveConfig logCurveConfig = visibleLogCurveList[i];

                RectangleF region = new RectangleF(this.second_left_point, new SizeF(this.second_right_point.X - this.second_left_point.X, this.well_heigth));

                RectangleF valueRange = new RectangleF(logCurveConfig.LeftValue,
                                                    this.well_connect_data.TopSyds,
                                                    logCurveConfig.RightValue - logCurveConfig.LeftValue,
                                                    this.well_connect_data.WellDepth);

                LoggingCurve loggingCurve = LoggingCurveManager.Instance.GetLoggingCurve(this.well_connect_data.Wellid, logCurveConfig.Name);

                if (loggingCurve != null)
                {
                    loggingCurve.DrawLoggingCurve(this.Canvas.graphics, region, valueRange, logCurveConfig);
                }
            }

            //画绘制曲线细节
            Font headerFont = new Font("宋体", 8);
            RectangleF sampleTextBounds = OwnerTextHandler.MeasureText(this.Canvas.graphics, "A", headerFont, new PointF());
            // Each row is twice the height of "A" in the 8-point font: half for the name and half
            // for the scale.
            float headerHeight = sampleTextBounds.Height * 2;

            // For two curves and a 12-high "A", the header is 30 + 2 × 24 = 78 and sits directly
            // above the well head.
            float topAreaHeight = 30 + headerHeight * visibleLogCurveList.Count;

            RectangleF topContainBounds = new RectangleF(this.left_point.X, this.left_point.Y - topAreaHeight, this.well_width, topAreaHeight);

            RectangleF titleBounds = new RectangleF(topContainBounds.X, topContainBounds.Y, this.well_width, 30);

            // The title comes from well_data.WellID.
            OwnerTextHandler.DrawCenterText(this.Canvas.graphics, this.well_data.WellID, new Font("宋体", 12), Color.Black, titleBounds);

            for (int i = 0; i < visibleLogCurveList.Count; i++)
            {
                LoggingCurveConfig logCurveConfig = visibleLogCurveList[i];

                // Row i sits 30 + i rows below the header top across the inner column.
                RectangleF logCurveBounds = new RectangleF(this.second_left_point.X, topContainBounds.Y + 30 + headerHeight * i,
                                                           this.second_right_point.X - this.second_left_point.X, headerHeight);

                this.Canvas.graphics.DrawRectangle(well_pen, logCurveBounds.X, logCurveBounds.Y, logCurveBounds.Width, logCurveBounds.Height);

                RectangleF nameBounds = new RectangleF(logCurveBounds.X, logCurveBounds.Y, logCurveBounds.Width, headerHeight / 2);

                OwnerTextHandler.DrawCenterText(this.Canvas.graphics, logCurveConfig.Name, headerFont, logCurveConfig.Color, nameBounds);

                RectangleF scaleContainBounds = new RectangleF(logCurveBounds.X, logCurveBounds.Y + nameBounds.Height, logCurveBounds.Width, headerHeight / 2);

                RectangleF leftValueBounds = OwnerTextHandler.MeasureText(this.Canvas.graphics, logCurveConfig.LeftValue.ToString(), headerFont, new PointF());

                RectangleF rightValueBounds = OwnerTextHandler.MeasureText(this.Canvas.graphics, logCurveConfig.RightValue.ToString(), headerFont, new PointF());

                // The values are pinned to the row's two edges, and the line joins them at mid
                // height.
                leftValueBounds.Location = new PointF(scaleContainBounds.X, scaleContainBounds.Y);

                rightValueBounds.Location = new PointF(scaleContainBounds.X + scaleContainBounds.Width - rightValueBounds.Width, scaleContainBounds.Y);

                OwnerTextHandler.DrawCenterText(this.Canvas.graphics, logCurveConfig.LeftValue.ToString(), headerFont, logCurveConfig.Color, leftValueBounds);
                OwnerTextHandler.DrawCenterText(this.Canvas.graphics, logCurveConfig.RightValue.ToString(), headerFont, logCurveConfig.Color, rightValueBounds);

                this.Canvas.graphics.DrawLine(new Pen(logCurveConfig.Color), new PointF(leftValueBounds.X + leftValueBounds.Width, leftValueBounds.Y + leftValueBounds.Height / 2),
                                                                             new PointF(rightValueBounds.X, rightValueBounds.Y + rightValueBounds.Height / 2));
            }

            // The side boxes span the curve rows below the title, so their height is zero when no
            // curve is visible.
            RectangleF wellBodyHeadBounds1 = new RectangleF(this.left_point.X, topContainBounds.Y + 30, this.second_left_point.X - this.left_point.X, topContainBounds.Height - titleBounds.Height);

            OwnerTextHandler.DrawCenterText(this.Canvas.graphics, "厚度", this.Font, Color.Black, wellBodyHeadBounds1);
            this.Canvas.graphics.DrawRectangle(well_pen, wellBodyHeadBounds1.X, wellBodyHeadBounds1.Y, wellBodyHeadBounds1.Width, wellBodyHeadBounds1.Height);

            RectangleF wellBodyHeadBounds2 = new RectangleF(this.second_right_point.X, topContainBounds.Y + 30, this.right_point.X - this.second_right_point.X, topContainBounds.Height - titleBounds.Height);

            OwnerTextHandler.DrawCenterText(this.Canvas.graphics, "层位", this.Font, Color.Black, wellBodyHeadBounds2);
            this.Canvas.graphics.DrawRectangle(well_pen, wellBodyHeadBounds2.X, wellBodyHeadBounds2.Y, wellBodyHeadBounds2.Width, wellBodyHeadBounds2.Height);


            // The bounds run from the header top to the bottom of the inner lines.
            this.Rectangle = new RectangleF(this.left_point.X, this.left_point.Y - topContainBounds.Height, this.well_width, this.well_heigth + topContainBounds.Height);
            this.RectangleSource = Rectangle;

            base.Repaint(Graphic);
        }


        public override void OnMouseWheel(object sender, MouseEventArgs e)
        {
            // A zero delta changes nothing.
            if (e.Delta != 0)
            {
                MultiWellContrastContainer multiWellContrastContainer = this.Container as MultiWellContrastContainer;

                if (multiWellContrastContainer != null)
                {
                    // Steps are 0.1 on the container's shared zoom_scale: down only above 0.4 and
                    // up only below 10, so with float rounding it stays between about 0.3 and
                    // about 10.1.
                    if (e.Delta < 0)
                    {
                        if (multiWellContrastContainer.zoom_scale > 0.4f)
                        {
                            multiWellContrastContainer.zoom_scale -= 0.1f;
                        }
                    }
                    else
                    {
                        if (multiWellContrastContainer.zoom_scale < 10)
                        {
                            multiWellContrastContainer.zoom_scale += 0.1f;
                        }
                    }
                    // Invalidating the canvas's parent repaints every well at the new scale.
                    this.Canvas.parent.Invalidate();
                }
            }
        }
    }
}
