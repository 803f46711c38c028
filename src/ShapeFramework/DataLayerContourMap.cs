/*
 * Collects one value per well from JH and Z rows, keeping only wells known to the well layer. It
 * then builds a JH/X/Y/Z table by joining each value with that well's coordinates, and creates the
 * ShapeLayerContourMap. Both steps fetch the well dictionary through DataManager.GetWellInfo.
 * Without a well layer, IsolineInfo is left as it was and the table gets only its columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utilities.Geometry;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 等值点的只是一个井号和相应值
    /// </summary>
    public class IsolineRecord
    {        
        public String well_id;      

        /// <summary>
        /// Stays 0 when the row's Z text is empty.
        /// </summary>
        public double value;

        public override string ToString()
        {
            return well_id + "," + value;
        }
    }

    public class DataLayerContourMap : DataLayer
    {
        private Dictionary<string, IsolineRecord> isoline_info = new Dictionary<string, IsolineRecord>();
        
        /// <summary>
        /// isoline_info need setter and getter to  update shapelayer
        /// </summary>
        public Dictionary<string, IsolineRecord> IsolineInfo
        {
            get
            {
                return isoline_info;
            }
            set
            {
                isoline_info = value;
            }
        }

        private DataTable data_table_isoline;
        public DataTable DataTableIsoline
        {
            get
            {
                return data_table_isoline;
            }
            set
            {
                data_table_isoline = value;
            }
        }

        public DataLayerContourMap(DataManager data_manager, DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }
        protected override void InitializeFiledNameArray()
        {
            field_name_array = new String[2];
            field_name_array[0] = "JH";
            field_name_array[1] = "Z";
        }

        //parse data_table; should be called after calling  InitializeFiledNameArray() and checking_field!
        protected override bool ParseDataTable()
        {
            Dictionary<string, WellDataRecord> well_info = data_manager.GetWellInfo();
            
            if (well_info != null)
            {
                // There is no per-row try, so a non-numeric Z throws out of ParseDataTable.
                for (int index = 0; index < data_table.Rows.Count; index++)
                {
                    // The id is trimmed before the lookup, so " W1 " matches the well that
                    // DataLayerWell stored under the trimmed key "W1".
                    String well_id = data_table.Rows[index]["JH"].ToString().Trim();

                    if (well_info.ContainsKey(well_id))
                    {
                        IsolineRecord single_record = new IsolineRecord();
                        single_record.well_id = well_id;
                        String single_record_string = data_table.Rows[index]["Z"].ToString();
                        if (single_record_string != "")
                        {
                            single_record.value = double.Parse(single_record_string);
                        }

                        // isoline_info is not cleared in this method, so an entry already present
                        // for a well, including one from an earlier parse, wins over later rows.
                        if (!isoline_info.ContainsKey(well_id))
                        {
                            isoline_info.Add(well_id, single_record);
                        }
                    }
                }
            }            

            return true;
        }

        protected override bool AfterParseDataTable()
        {
            if (data_table_isoline == null)
            {
                data_table_isoline = new DataTable("等值线图");               
            }
            data_table_isoline.Clear();
            data_table_isoline.Columns.Clear();
            // Columns are removed and added again after every Clear, so a second call on the same
            // table rebuilds the same columns.
            data_table_isoline.Columns.Add("JH", typeof(String));
            data_table_isoline.Columns.Add("X", typeof(double));
            data_table_isoline.Columns.Add("Y", typeof(double));
            data_table_isoline.Columns.Add("Z", typeof(double));

             Dictionary<string, WellDataRecord> well_info = data_manager.GetWellInfo();
            
            if (well_info != null)
            {
                foreach (string well_id in isoline_info.Keys)
                {
                    // Indexing without a check relies on every key in isoline_info being in the
                    // current well dictionary, which ParseDataTable checked before adding it.
                    WellDataRecord well_record = well_info[well_id];

                    IsolineRecord single_record = isoline_info[well_id];

                    DataRow row = data_table_isoline.NewRow();
                    row["JH"] = well_id;
                    // For example, well W1 at SJX 100 and SJY 200 with value 12.5 becomes the row
                    // W1, 100, 200, 12.5.
                    row["X"] = well_record.SJX;
                    row["Y"] = well_record.SJY;
                    row["Z"] = single_record.value;
                    data_table_isoline.Rows.Add(row);
                }
            }

            // Created after the table is filled, replacing any earlier shape_layer.
            shape_layer = new ShapeLayerContourMap(data_manager.Manager.ShapeManager, name, this);

            return true;
        }
    }
}
