/*
 * Builds a contour map from the bound DataLayerContourMap's isoline table, together with the fault
 * and boundary tables of the data layers named 断层线 and 边界线 when those layers exist. If isoline
 * creation fails, the contour shape removes itself; otherwise a colour-level shape is linked to
 * its isolines. The layer is never draggable and shows four extra items in the main popup menu.
 */
namespace VELVEMEX.ShapeFramework
{
    using System.Data;
    using DevExpress.XtraBars;
    using Utilities.Geometry;
    using Utilities.Transform;

    public class ShapeLayerContourMap : ShapeLayer
    {
        public ShapeLayerContourMap(ShapeManager shape_manager, string name, DataLayerContourMap data_layer)
            : base(shape_manager, name, data_layer) 
        {
            this.CanDrag = false;
        }

        public override bool CreateShapes()
        {
            if (base.CreateShapes())
            {
                //断层取数据库数据
                DataTable data_table_fault = null;
                // A missing or differently typed fault layer leaves the table null, and null is
                // passed on as is; the boundary lookup below works the same way.
                DataLayerFault data_layer_fault = this.shape_manager.Manager.DataManager.GetDataLayerByName("断层线") as DataLayerFault;
                if (data_layer_fault != null)
                {
                    data_table_fault = data_layer_fault.DataTableFault;
                }

                //边界取数据库数据
                DataTable data_table_boundary = null;
                DataLayerBoundary data_layer_boundary = this.shape_manager.Manager.DataManager.GetDataLayerByName("边界线") as DataLayerBoundary;
                if (data_layer_boundary != null)
                {
                    data_table_boundary = data_layer_boundary.DataTableBoundary;
                }

                DataLayerContourMap data_contour_map = this.data_layer as DataLayerContourMap;

                Contourmap contour_map = new Contourmap(this,"等值线图");               
                
                // On failure, DeleteSelf removes the contour map just created, and no level shape
                // is made.
                if (!contour_map.CreateIsoline(data_contour_map.DataTableIsoline, data_table_fault, data_table_boundary))
                {
                    contour_map.DeleteSelf();
                }
                else
                {
                    Level color_map = new Level(this, "颜色等级图");
                    color_map.LinkIsolines(contour_map.isolines);
                }
            }
            // Returns false on every path, including after a successful build.
            return false;
        }

        public override bool OnMainMenuPopup(object sender, System.EventArgs e)
        {
            PopupMenu pop = sender as PopupMenu;
            if (pop != null)
            {
                // Needs a popup with at least eight links, since items 4 to 7 are made always
                // visible. True is returned even when sender is not a PopupMenu.
                pop.LinksPersistInfo[4].Item.Visibility = BarItemVisibility.Always;
                pop.LinksPersistInfo[5].Item.Visibility = BarItemVisibility.Always;
                pop.LinksPersistInfo[6].Item.Visibility = BarItemVisibility.Always;
                pop.LinksPersistInfo[7].Item.Visibility = BarItemVisibility.Always;
            }
            return true;
        }

        public override string ToString()
        {
            return "ShapeLayerIsoline";
        }
    }
}
