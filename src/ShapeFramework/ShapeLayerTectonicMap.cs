/*
 * Builds a tectonic map shape from the bound DataLayerTectonicMap's isoline table, together with
 * the boundary table of the 边界线 data layer when that layer exists. No fault table is ever
 * supplied, and the shape is kept whatever CreateIsoline reports. Dragging is disabled, and four
 * extra popup menu items are shown.
 */
namespace VELVEMEX.ShapeFramework
{
    using System.Data;
    using DevExpress.XtraBars;
    using Utilities.Geometry;
    using Utilities.Transform;

    public class ShapeLayerTectonicMap : ShapeLayer
    {
        public ShapeLayerTectonicMap(ShapeManager shape_manager, string name, DataLayerTectonicMap data_layer)
            : base(shape_manager, name, data_layer) 
        {
            this.CanDrag = false;
        }

        public override bool CreateShapes()
        {
            if (base.CreateShapes())
            {
                // Stays null, because no fault data is looked up for this map.
                DataTable data_table_fault = null;

                //边界取数据库数据
                DataTable data_table_boundary = null;
                DataLayerBoundary data_layer_boundary = this.shape_manager.Manager.DataManager.GetDataLayerByName("边界线") as DataLayerBoundary;
                if (data_layer_boundary != null)
                {
                    data_table_boundary = data_layer_boundary.DataTableBoundary;
                }

                DataLayerTectonicMap data_contour_map = this.data_layer as DataLayerTectonicMap;

                Tectonicmap contour_map = new Tectonicmap(this, "等值线图");
                // The result of CreateIsoline is not checked, so the shape stays in the layer even
                // if creation fails.
                contour_map.CreateIsoline( data_contour_map.DataTableIsoline,data_table_fault, data_table_boundary);                
            }
            // Returns false on every path.
            return false;
        }

        public override bool OnMainMenuPopup(object sender, System.EventArgs e)
        {
            PopupMenu pop = sender as PopupMenu;
            if (pop != null)
            {
                // Needs at least eight menu links; items 4 to 7 are forced visible.
                pop.LinksPersistInfo[4].Item.Visibility = BarItemVisibility.Always;
                pop.LinksPersistInfo[5].Item.Visibility = BarItemVisibility.Always;
                pop.LinksPersistInfo[6].Item.Visibility = BarItemVisibility.Always;
                pop.LinksPersistInfo[7].Item.Visibility = BarItemVisibility.Always;
            }
            return true;
        }

        public override string ToString()
        {
            // Returns the same string as the contour layer, so ToString cannot tell the two apart.
            return "ShapeLayerIsoline";
        }
    }
}
