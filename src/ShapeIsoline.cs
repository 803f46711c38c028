/*
 * Wraps a ContourMap Isolines object as a draggable shape. CreateIsoline gives it sampling, fault
 * and boundary tables, builds the contours, fits the default viewport to the grid's extent and
 * records the shape's rectangle. Repaint, AddIsolineNote and selection all use that object, so
 * CreateIsoline has to run before them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using ContourMap;

using Utilities.Log;
using Utilities.Time;
using System.Windows.Forms;

namespace VELVEMEX
{
    class ShapeIsoline : ShapeBase
    {
        public System.Data.DataTable source_datatable;

        public System.Data.DataTable fault_datatable;

        public System.Data.DataTable boundary_datatable;

        public Isolines isolines;

        public ShapeIsoline()
        {
            CanDrag = true;
        }

        public bool CreateIsoline(System.Data.DataTable source_data, System.Data.DataTable fault_data, System.Data.DataTable boundary_data)
        {
            Logger.Instance.PrintLine("******start create isoline");

            int handle = Utilities.Time.Timer.Instance.Add();

            // An existing Isolines instance is reused; only its three tables are replaced before
            // Update.
            if (isolines == null)
            {
                isolines = new Isolines();
            }
            isolines.SamplingDataTable = source_data;
            isolines.FaultDataTable = fault_data;
            isolines.BoundaryDataTable = boundary_data;
            isolines.Update();

            // 设置视口的大小为等值线的矩形范围
            GlobleManager.shape_manager.viewport.DefaultViewport(
                (float)isolines.GriddingGeometrization.XMin,
                (float)isolines.GriddingGeometrization.XMax,
                (float)isolines.GriddingGeometrization.YMin,
                (float)isolines.GriddingGeometrization.YMax);

            // 设置图形绘制位置
            ControlPoint = new PointF((float)GlobleManager.shape_manager.canvas.GetRectangle().Left, (float)GlobleManager.shape_manager.canvas.GetRectangle().Top);

            RectangleSource = isolines.GetRectangle();

            Logger.Instance.PrintLine("******end create isoline", Utilities.Time.Timer.Instance.Elapse(handle));

            // Every path that reaches the end returns true.
            return true;
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;

            // Contours are drawn first with the current transform, and base.Repaint runs after
            // them.
            isolines.Draw(Graphic, GlobleManager.shape_manager.GetCurrentTransformMatrix());

            base.Repaint(Graphic);
        }

        public override void GenerateSelectBorderRectangle()
        {
            List<PointF> p_pointf_list = new List<PointF>(4);

            // The four corners of RectangleSource are mapped to logical coordinates only when a
            // transform is active; GetMaxRectangle then gives their bounding box as the selection
            // rectangle.
            PointF source_pointf = new PointF(RectangleSource.Left, RectangleSource.Top);
            p_pointf_list.Add(source_pointf);

            source_pointf = new PointF(RectangleSource.Left + RectangleSource.Width, RectangleSource.Top);
            p_pointf_list.Add(source_pointf);

            source_pointf = new PointF(RectangleSource.Left, RectangleSource.Top + RectangleSource.Height);
            p_pointf_list.Add(source_pointf);

            source_pointf = new PointF(RectangleSource.Left + RectangleSource.Width, RectangleSource.Top + RectangleSource.Height);
            p_pointf_list.Add(source_pointf);

            // 逻辑坐标变换
            if (GlobleManager.shape_manager.GetCurrentTransformMatrix().IsIdentity == false)
            {
                GlobleManager.shape_manager.Physics_to_Logic(p_pointf_list);
            }

            float tmp_left, tmp_right, tmp_top, tmp_bottom;
            GlobleManager.GetMaxRectangle(
                p_pointf_list[0], p_pointf_list[1], p_pointf_list[2], p_pointf_list[3],
                out tmp_left, out tmp_right, out tmp_top, out tmp_bottom);

            Rectangle = new RectangleF(tmp_left, tmp_top, tmp_right - tmp_left, tmp_bottom - tmp_top);
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
        }

        /// <summary>
        /// Left empty, so neither moving the mouse nor double-clicking does anything for this
        /// shape.
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            
        }       

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            
        }

        public override bool OnPopupMenu(object sender, EventArgs e)
        {
            return true;
        }

        public bool AddIsolineNote(PointF p1, PointF p2)
        {
            // Converts both points to ContourMap points and hands them on; isolines must already
            // exist.
            return isolines.AddIsolineNote(new ContourMap.Point((double)p1.X, (double)p1.Y), new ContourMap.Point((double)p2.X, (double)p2.Y));
        }
    }
}
