/*
 * Reads one Z value per well from a table keyed by JH and keeps only wells known to the data
 * manager. It then builds a second table, DataTableIsoline, that pairs each kept well's Z with the
 * well's SJX/SJY coordinates, one row each with columns JH, X, Y and Z. The ShapeLayerTectonicMap
 * created in AfterParseDataTable is given this layer.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVEMEX.ShapeFramework
{
    public class DataLayerTectonicMap : DataLayer
    {
        /// <summary>
        /// Keyed by trimmed well id; it holds only ids that were found in the data manager's well
        /// info at parse time.
        /// </summary>
        private Dictionary<string, IsolineRecord> isoline_info = new Dictionary<string, IsolineRecord>();
        public Dictionary<string, IsolineRecord> IsolineInfo
        {
            get { return isoline_info; }
            set { isoline_info = value; }
        }

        private DataTable data_table_isoline;
        public DataTable DataTableIsoline
        {
            get { return data_table_isoline; }
            set { data_table_isoline = value; }
        }

        public DataLayerTectonicMap(DataManager data_manager, DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {

        }

        protected override void InitializeFiledNameArray()
        {
            field_name_array = new string[] { "JH", "Z" };
        }

        protected override bool ParseDataTable()
        {
            Dictionary<string, WellDataRecord> dic_well = data_manager.GetWellInfo();
            // With no well info, nothing is parsed and the method still returns true.
            if (dic_well != null)
            {
                for (int i = 0; i < data_table.Rows.Count; i++)
                {
                    string well_id = data_table.Rows[i]["JH"].ToString().Trim();
                    if (dic_well.ContainsKey(well_id))
                    {
                        IsolineRecord info = new IsolineRecord();
                        info.well_id = well_id;

                        string value = data_table.Rows[i]["Z"].ToString();

                        // An empty Z leaves value at IsolineRecord's default. A non-empty,
                        // non-numeric Z makes double.Parse throw out of this method, since nothing
                        // here catches it.
                        if (value != "")
                        {
                            info.value = double.Parse(value);
                        }
                        // 如果重复了，就不加入了的
                        if (isoline_info.ContainsKey(well_id) == false)
                        {
                            // The first row for a well wins; later duplicates are ignored.
                            isoline_info.Add(well_id, info);
                        }
                    }
                }
            }
            return true;
        }

        protected override bool AfterParseDataTable()
        {
            // An existing table is reused, not replaced, so code holding DataTableIsoline keeps
            // the same object.
            if (data_table_isoline == null)
            {
                data_table_isoline = new DataTable("构造图");
            }
            data_table_isoline.Clear();
            data_table_isoline.Columns.Add("JH", typeof(string));
            data_table_isoline.Columns.Add("X", typeof(double));
            data_table_isoline.Columns.Add("Y", typeof(double));
            data_table_isoline.Columns.Add("Z", typeof(double));

            Dictionary<string, WellDataRecord> dic_well_info = data_manager.GetWellInfo();
            if (dic_well_info != null)
            {
                foreach (string well_id in isoline_info.Keys)
                {
                    // The indexer expects the well id to exist, which holds because parsing kept
                    // only ids present in GetWellInfo(). A well with Z 12.5 at SJX 584000, SJY
                    // 5520000 becomes the row (id, 584000, 5520000, 12.5).
                    WellDataRecord well_info = dic_well_info[well_id];
                    IsolineRecord value_info = isoline_info[well_id];

                    DataRow new_row = data_table_isoline.NewRow();
                    new_row["JH"] = well_id;
                    new_row["X"] = well_info.SJX;
                    new_row["Y"] = well_info.SJY;
                    new_row["Z"] = value_info.value;
                    data_table_isoline.Rows.Add(new_row);

                }
            }

            shape_layer = new ShapeLayerTectonicMap(data_manager.Manager.ShapeManager, name, this);
            return true;
        }
    }
}
