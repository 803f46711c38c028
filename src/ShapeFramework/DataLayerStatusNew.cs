/*
 * Turns a table of per-well status rows into one StatusRecordNew per known well, keyed by the
 * trimmed JH value. Each record carries that well's WellDataRecord from the data manager and the
 * row's numeric columns in ListZ. Once parsed, AfterParseDataTable wraps the layer in a
 * ShapeLayerStatusNew.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class StatusRecordNew
    {
        /// <summary>
        /// Trimmed JH value of the row; it is also the key of this record in StatusInfo.
        /// </summary>
        public string WellID;
        public WellDataRecord WellInfo;
        /// <summary>
        /// One value per table column other than JH and BZ, in column order.
        /// </summary>
        public List<double> ListZ = new List<double>();
        public string BZ = "";
    }
    public class DataLayerStatusNew : DataLayer
    {

        private Dictionary<string, StatusRecordNew> status_info = new Dictionary<string, StatusRecordNew>();
        public Dictionary<string, StatusRecordNew> StatusInfo
        {
            get { return status_info; }
            set { status_info = value; }
        }

        public DataLayerStatusNew(DataManager data_manager, DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }

        protected override void InitializeFiledNameArray()
        {
            field_name_array = new string[] { "JH", "Z1" };
        }

        protected override bool ParseDataTable()
        {
            Dictionary<string, WellDataRecord> dic_well = data_manager.GetWellInfo();
            int N = data_table.Rows.Count;
            // Clearing first means a second parse replaces the earlier records instead of adding
            // to them.
            status_info.Clear();
            for (int i = 0; i < N; i++)
            {
                try
                {
                    string well_id = data_table.Rows[i]["JH"].ToString().Trim();
                    // Rows whose well is not in the data manager's well info are dropped, so every
                    // stored record has a WellInfo.
                    if (dic_well.ContainsKey(well_id) == false) continue;
                    StatusRecordNew info = new StatusRecordNew();
                    info.WellID = well_id;
                    info.WellInfo = dic_well[well_id];
                    // With columns JH, Z1, Z2, BZ, a row gives ListZ = [Z1, Z2]. JH is skipped and
                    // BZ only resets the BZ field.
                    for (int j = 0; j < data_table.Columns.Count; j++)
                    {
                        if (data_table.Columns[j].ColumnName == "JH") continue;
                        if (data_table.Columns[j].ColumnName == "BZ")
                        {
                            info.BZ = "";
                        }
                        else
                        {
                            // ToFloat is given 0f as its fallback value for the cell text.
                            info.ListZ.Add(Utilities.StringFormat.StringFormat.ToFloat(data_table.Rows[i][j].ToString(), 0f));
                        }
                    }

                    // 如果重复了，就不加入了的
                    if (status_info.ContainsKey(well_id) == false)
                    {
                        // If a well appears in several rows, only the first row's record is kept.
                        status_info.Add(well_id, info);
                    }

                }
                catch (Exception)
                {

                }
            }
            // Any exception in a row is swallowed and that row is skipped, so parsing always goes
            // on to the next row and returns true.
            return true;
        }

        protected override bool AfterParseDataTable()
        {
            shape_layer = new ShapeLayerStatusNew(data_manager.Manager.ShapeManager, name, this);
            return true;
        }
    }
}
