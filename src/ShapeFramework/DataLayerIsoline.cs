/*
 * Turns a table of well ids and values into point data for a contour map. ParseDataTable reads the
 * JH and Z columns from the layer's source table, keeps only wells the data manager knows, and
 * stores one IsolineRecord per well in isoline_info. AfterParseDataTable relies on that dictionary
 * being filled: it joins each entry with the well's SJX and SJY coordinates into a JH/X/Y/Z table,
 * then creates the ShapeLayerIsoline that draws it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace VELVEMEX.ShapeFramework
{
	/// <summary>
	/// 等值线图数据层类
	/// </summary>
	public class DataLayerIsoline:DataLayer
	{
        /// <summary>
        /// 等值线图数据表
        /// </summary>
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
        private DataTable data_table_isoline = null;			// 等值线图数据

        /// <summary>
        /// 等值线图井点取值信息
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
        private Dictionary<string, IsolineRecord> isoline_info = new Dictionary<string, IsolineRecord>();

        public DataLayerIsoline(DataManager data_manager, DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }
        protected override void InitializeFiledNameArray()
        {
            // These are the two column names ParseDataTable reads from each source row.
            field_name_array = new string[] { "JH", "Z" };
        }

        protected override bool ParseDataTable()
        {
            // 等值线图数据
            Dictionary<string, WellDataRecord> well_data_info = this.data_manager.GetWellInfo();
            if (well_data_info != null)
            {
                for (int i = 0; i < this.data_table.Rows.Count; i++)
                {
                    // 井号
                    string well_id = this.data_table.Rows[i]["JH"].ToString().Trim();
                    // Rows whose JH is not in the well info are skipped, so every key later added
                    // to isoline_info has coordinates for AfterParseDataTable to look up.
                    if (false == well_data_info.ContainsKey(well_id))
                    {
                        continue;
                    }
                    IsolineRecord record = new IsolineRecord();
                    record.well_id = well_id;
                    // 取值
                    string level = this.data_table.Rows[i]["Z"].ToString();
                    // An empty Z leaves value at IsolineRecord's default; any other text must
                    // parse as a double or Double.Parse throws.
                    if (level != "")
                    {
                        record.value = Double.Parse(level);
                    }
                    // When a well appears in several rows, the first row's value is kept and later
                    // ones are ignored.
                    if (!this.isoline_info.ContainsKey(well_id))
                        this.isoline_info.Add(well_id, record);
                }
            }
            return true;
        }
		protected override bool AfterParseDataTable()
		{
            // 等值线图数据
            if (this.data_table_isoline == null)
            {
                this.data_table_isoline = new DataTable("等值线图");
            }
            this.data_table_isoline.Clear();
            this.data_table_isoline.Columns.Add("JH", typeof(System.String));
            this.data_table_isoline.Columns.Add("X", typeof(double));
            this.data_table_isoline.Columns.Add("Y", typeof(double));
            this.data_table_isoline.Columns.Add("Z", typeof(double));
            Dictionary<string, WellDataRecord> well_data_info = this.data_manager.GetWellInfo();
            if (well_data_info != null)
            {
                // The well info indexer is used without a check because ParseDataTable only stored
                // wells found in this same well info.
                foreach (string well_id in this.isoline_info.Keys)
                {
                    WellDataRecord well_record = well_data_info[well_id];
                    IsolineRecord record = this.isoline_info[well_id];
                    DataRow row = this.data_table_isoline.NewRow();
                    row["JH"] = well_id;
                    row["X"] = well_record.SJX;
                    row["Y"] = well_record.SJY;
                    row["Z"] = record.value;
                    this.data_table_isoline.Rows.Add(row);
                }
            }
            // 创建等值线图形层
            this.shape_layer = new ShapeLayerIsoline(this.data_manager.Manager.ShapeManager, this.name, this);
			return true;
		}
	}
}
