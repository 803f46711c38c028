
/*
 * A layer with no required columns and no parsing: the field check always passes, so construction
 * only creates a ShapeLayerPublic over the raw table and layer name.
 */
namespace VELVEMEX.ShapeFramework
{
    public class DataLayerPublic : DataLayer
    {
        public DataLayerPublic(DataManager data_manager, System.Data.DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }

        protected override void InitializeFiledNameArray()
        {
            // An empty list makes CheckTableFields return true for any table.
            field_name_array = new string[0];
        }

        protected override bool ParseDataTable()
        {
            return true;
        }

        protected override bool AfterParseDataTable()
        {
            shape_layer = new ShapeLayerPublic(data_manager.Manager.ShapeManager, name, this);
            return true;
        }
    }
}
