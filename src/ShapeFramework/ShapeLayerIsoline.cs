/*
 * Contour-map shape layer that, once the base shapes are created, builds an Isoline from the data
 * layer's JH/X/Y/Z table plus any fault and boundary tables, and a Level shape linked to the same
 * Isolines object.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Utilities.Geometry;
using Utilities.Transform;
using DevExpress.XtraBars;
using ContourMap;

namespace VELVEMEX.ShapeFramework
{
	/// <summary>
	/// 等值线图类
	/// </summary>
	public class ShapeLayerIsoline:ShapeLayer
	{
        public ShapeLayerIsoline(ShapeManager shape_manager, string name, DataLayerIsoline data_layer)
            : base(shape_manager, name, data_layer)
		{
			CanDrag = false;
		}
		public override bool CreateShapes()
		{
			if (base.CreateShapes())
			{
				DataTable fault_table = null;
				DataLayerFault data_fault = this.shape_manager.Manager.DataManager.GetDataLayerByName("断层线") as DataLayerFault;
				// A missing 断层线 or 边界线 layer, or one of another type, leaves its table null, and
				// the contour is built without it.
				if (data_fault != null)
				{
					fault_table = data_fault.DataTableFault;
				}
				DataTable boundary_table = null;
				DataLayerBoundary data_boundary = this.shape_manager.Manager.DataManager.GetDataLayerByName("边界线") as DataLayerBoundary;
				if (data_boundary != null)
				{
					boundary_table = data_boundary.DataTableBoundary;
				}
				DataLayerIsoline data_isoline = this.data_layer as DataLayerIsoline;
				// 创建等值线图
				Isoline isoline = new Isoline(this, "等值线图");
				isoline.CreateIsoline(data_isoline.DataTableIsoline, fault_table, boundary_table);
				// 创建等级图
				Level level = new Level(this, "颜色等级图");
				// Level uses the Isolines instance that CreateIsoline just built, so it must be
				// linked after that call.
				level.LinkIsolines(isoline.isolines);
				return true;
			}
			// Returns false when the base creation fails.
			return false;
		}
		public override bool OnMainMenuPopup(object sender, EventArgs e)
		{
            DevExpress.XtraBars.PopupMenu popup_menu = sender as DevExpress.XtraBars.PopupMenu;
			if (popup_menu != null)
			{
				// Shows popup items four to seven, the same ones the Isoline shape shows.
				popup_menu.LinksPersistInfo[4].Item.Visibility = BarItemVisibility.Always;
				popup_menu.LinksPersistInfo[5].Item.Visibility = BarItemVisibility.Always;
				popup_menu.LinksPersistInfo[6].Item.Visibility = BarItemVisibility.Always;
				popup_menu.LinksPersistInfo[7].Item.Visibility = BarItemVisibility.Always;
			}
			return true;
		}
		public override string ToString()
		{
			return "ShapeLayerIsoline";
		}
	}
}
