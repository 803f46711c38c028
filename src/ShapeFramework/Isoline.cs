/*
 * Wraps a ContourMap Isolines object as a drawable, interactive shape. CreateIsoline has to run
 * before Draw or the mouse handlers, since they all call into isolines: it feeds the sampling,
 * fault and boundary tables to Isolines and recomputes it. The bounding rectangle is taken from
 * the gridding extents. Mouse events go to isolines first, and a left-button drag that it does not
 * handle pans the viewport instead.
 */
using System;
using System.Drawing;
using Utilities.Geometry;
using Utilities.Transform;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraBars;
using ContourMap;

namespace VELVEMEX.ShapeFramework
{
	[Serializable]
	public class Isoline:Shape
	{
		public System.Data.DataTable source_datatable;

		public System.Data.DataTable fault_datatable;

		public System.Data.DataTable boundary_datatable;

		public Isolines isolines;

		[System.ComponentModel.Browsable(false)]
		public override Utilities.Geometry.Rectangle BorderRectangle
		{
			get
			{
				// The rectangle is rebuilt lazily, only when missing or marked dirty, and the flag
				// is cleared afterwards so later reads reuse the cached value.
				if (border_rectangle == null || border_rectangle_dirty)
				{
					border_rectangle = Utilities.Geometry.Rectangle.FromLTRB(
						this.isolines.GriddingGeometrization.XMin,
						this.isolines.GriddingGeometrization.YMin,
						this.isolines.GriddingGeometrization.XMax,
						this.isolines.GriddingGeometrization.YMax);
					if (border_rectangle != null)
					{
						// The rectangle is grown by the control-point grid size before being
						// cached.
						border_rectangle.Inflate(Shape.s_control_point_grid_size, Shape.s_control_point_grid_size);
					}
					this.border_rectangle_dirty = false;
				}
				return this.border_rectangle;
			}
			set
			{
				this.border_rectangle = value;
			}
		}
		public Isoline():base()
		{
		}
		public Isoline(ShapeLayer shape_layer):base(shape_layer)
		{
		}
		public Isoline(ShapeLayer shape_layer, string name):base(shape_layer, null, name)
		{
		}
		public bool CreateIsoline(System.Data.DataTable source_data, System.Data.DataTable fault_data, System.Data.DataTable boundary_data)
		{
            Utilities.Log.Logger.Instance.PrintLine("******start create isoline");
            // The timer handle lets the closing log line report how long the Update took.
            int timer = Utilities.Time.Timer.Instance.Add();
			// An existing Isolines object is reused, so a second call replaces its three input
			// tables and recomputes rather than building a new object.
			if (this.isolines == null)
			{
				this.isolines = new Isolines();
			}
			this.isolines.SamplingDataTable = source_data;
			this.isolines.FaultDataTable = fault_data;
			this.isolines.BoundaryDataTable = boundary_data;
			this.isolines.Update();
            Utilities.Log.Logger.Instance.PrintLine("******end create isoline", Utilities.Time.Timer.Instance.Elapse(timer));
			return true;
		}
		public override void Draw(System.Drawing.Graphics graphics, Utilities.Transform.TransformMatrix matrix)
		{
			// Hidden shapes draw nothing; visibility is checked here rather than in isolines.
			if (this.visible)
			{
				this.isolines.Draw(graphics, matrix);
			}
		}
		public override Shape Clone()
		{
			Isoline isoline = new Isoline();
			isoline.Copy(this);
			return isoline;
		}
		/// <summary>
		/// Base fields are copied, and the clone takes the source's data tables and isolines.
		/// </summary>
		public override void Copy(Shape other)
		{
			Isoline isoline = other as Isoline;
			base.Copy(isoline);
			this.source_datatable = isoline.source_datatable;
			this.fault_datatable = isoline.fault_datatable;
			this.boundary_datatable = isoline.boundary_datatable;
			this.isolines = isoline.isolines;
		}
		public override bool OnMouseDown(object sender, MouseEventArgument e)
		{
			Utilities.Geometry.Point point = e.SourceLocation;
			Utilities.Geometry.Point shape_point = e.Location;
			// e.Location is passed first and e.SourceLocation second, so isolines receives both
			// coordinate forms of the same click.
			return this.isolines.OnMouseDown(shape_point, point);
		}
		public override bool OnMouseMove(object sender, MouseEventArgument e)
		{
			Utilities.Geometry.Point point = e.SourceLocation;
			Utilities.Geometry.Point shape_point = e.Location;
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// The isolines get the first chance at a left drag; only when they do not consume
				// it does the drag pan the view.
				if (this.isolines.OnMouseMove(shape_point, point))
				{
					return true;
				}
				// The offset is measured from the last mouse-down point, e.g. shape X 120 after a
				// press at 100 gives delta_x 20 and a Translate by -20.
				double delta_x = (shape_point.X - this.shape_layer.ShapeManager.LastMouseDownPoint.X);
				double delta_y = (shape_point.Y - this.shape_layer.ShapeManager.LastMouseDownPoint.Y);
				this.shape_layer.ShapeManager.Viewport.Translate(-delta_x, -delta_y);
				return true;
			}
			return false;
		}
		public override bool OnMouseDoubleClick(object sender, MouseEventArgument e)
		{
			Utilities.Geometry.Point point = e.SourceLocation;
			Utilities.Geometry.Point shape_point = e.Location;

			return this.isolines.OnMouseDoubleClick(shape_point, point);
		}
		public override bool OnMainMenuPopup(object sender, EventArgs e)
		{
			DevExpress.XtraBars.PopupMenu popup_menu = sender as DevExpress.XtraBars.PopupMenu;
			if (popup_menu != null)
			{
				// Items four to seven of the popup menu are made visible whenever this shape
				// handles the popup.
				popup_menu.LinksPersistInfo[4].Item.Visibility = BarItemVisibility.Always;
				popup_menu.LinksPersistInfo[5].Item.Visibility = BarItemVisibility.Always;
				popup_menu.LinksPersistInfo[6].Item.Visibility = BarItemVisibility.Always;
				popup_menu.LinksPersistInfo[7].Item.Visibility = BarItemVisibility.Always;
			}
			return true;
        }
	}
}
