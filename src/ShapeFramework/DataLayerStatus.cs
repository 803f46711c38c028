/*
 * Builds one StatusRecord per well from a table keyed by 井号, keeping only wells found in the
 * DataManager's well info, and then creates a ShapeLayerStatus over them. Each record carries the
 * 产液量, 含水率 and 备注 values together with two pie sweeps that split a full circle between oil and
 * water.
 */
using System;
using System.Collections.Generic;
using Utilities.StringFormat;
using System.Drawing;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 生产状态绘图
    /// </summary>
    [Serializable]
    public class StatusRecord
    {
        public string WellID;
        public WellDataRecord WellInfo;
        public float YL;
        public string JB;
        public float HSL;
        public float WaterStartAngle;
        public float WaterRotateAngle;
        public float OilStartAngle;
        public float OilRotateAngle;
        public string Text;

        public Color ColorOil;
        public Color ColorWater;

        public StatusRecord()
        {
        }
    }

    public class DataLayerStatus : DataLayer
    {
        /// <summary>
        /// The field initializer runs before the base constructor calls ParseDataTable, so the
        /// dictionary exists then; it is cleared at the start of each parse.
        /// </summary>
        private Dictionary<string, StatusRecord> status_info = new Dictionary<string, StatusRecord>();

        public DataLayerStatus(DataManager data_manager, System.Data.DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }

        public Dictionary<string, StatusRecord> StatusInfo
        {
            get
            {
                return status_info;
            }
            set
            {
                status_info = value;
            }
        }


        protected override void InitializeFiledNameArray()
        {
            // All four columns must exist, or the constructor skips parsing and no shape layer is
            // created.
            field_name_array = new string[] { "井号", "产液量", "含水率", "备注"};
        }

        protected override bool ParseDataTable()
        {
            Dictionary<string, WellDataRecord> all_well_info = data_manager.GetWellInfo();

            int count = data_table.Rows.Count;
            status_info.Clear();
            for (int i = 0; i < count; i++)
            {
                // An exception on any row drops only that row, and the loop continues with the
                // next.
                try
                {
                    // The value is trimmed before lookup, and rows whose well is not in
                    // GetWellInfo are skipped.
                    string well_id = data_table.Rows[i]["井号"].ToString().Trim();
                    if (!all_well_info.ContainsKey(well_id))
                    {
                        continue;
                    }

                    StatusRecord sr = new StatusRecord();
                    sr.WellID = well_id;
                    sr.WellInfo = all_well_info[well_id];
                    sr.YL = Utilities.StringFormat.StringFormat.ToFloat(data_table.Rows[i]["产液量"].ToString(), 0);
                    sr.HSL = Utilities.StringFormat.StringFormat.ToFloat(data_table.Rows[i]["含水率"].ToString(), 0);
                    sr.Text = data_table.Rows[i]["备注"].ToString();

                    // HSL is treated as a percentage. Oil starts at 0° and water starts where oil
                    // ends, so the two sweeps total 360°; for HSL 30, oil sweeps 252° and water
                    // sweeps 108° starting at 252°.
                    sr.OilStartAngle = 0;
                    sr.OilRotateAngle = (100 - sr.HSL) / 100 * 360f;
                    sr.WaterStartAngle = sr.OilRotateAngle;
                    sr.WaterRotateAngle = sr.HSL / 100 * 360f;
                    sr.ColorOil = Color.Red;
                    sr.ColorWater = Color.Green;

                    // A repeated well keeps the record built from its first row.
                    if (!status_info.ContainsKey(well_id))
                    {
                        status_info.Add(well_id, sr);
                    }
                }
                catch (Exception)
                {
                }
            }

            return true;
        }

        protected override bool AfterParseDataTable()
        {
            // Created even when status_info is empty.
            shape_layer = new ShapeLayerStatus(data_manager.Manager.ShapeManager, name, this);
            return true;
        }
    }
}
