/*
 * Keeps, for each well known to the well layer, the first row with a non-empty TBM, and stores it
 * as a WarningRecord keyed by well id. It then creates a ShapeLayerWarning for this layer. Rows
 * are skipped when their well is unknown, when the well already has a record, or when TBM is
 * empty. Any exception within a row is swallowed.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVEMEX.ShapeFramework
{
    public class DataLayerWarning : DataLayer
    {
         private Dictionary<string, WarningRecord> warning_info = new Dictionary<string, WarningRecord>();
         public DataLayerWarning(DataManager data_manager, DataTable data_table, string layer_name)
             : base(data_manager, data_table, layer_name)
         {
         }

         protected override void InitializeFiledNameArray()
         {
             field_name_array = new String[]{
                        "JH", //井号
                        "TBM"  //图标 名；
             };
         }

         //parse data_table; should be called after calling  InitializeFiledNameArray() and checking_field!
         protected override bool ParseDataTable()
         {
             // GetWellInfo returns null when there is no well layer. In that case the ContainsKey
             // call throws on every row and is swallowed, leaving warning_info empty.
             Dictionary<String, WellDataRecord> well_info = data_manager.GetWellInfo();
             DataRow[] data_row_array = data_table.Select("TBM <>'' ");
             int count = data_table.Rows.Count;

             warning_info.Clear();

             for (int index = 0; index < count; index++)
             {
                 try
                 {
                     String well_id = data_table.Rows[index]["JH"].ToString().Trim();
                     if (!well_info.ContainsKey(well_id))
                     {
                         continue;
                     }
                     if(warning_info.ContainsKey(well_id))
                     {
                         continue;
                     }

                     // TBM is compared without trimming, so a TBM made only of spaces still
                     // produces a record.
                     if (data_table.Rows[index]["TBM"].ToString() == "")
                     {
                         continue;
                     }

                     WarningRecord warning_record = new WarningRecord();
                     warning_record.WellID = well_id;
                     warning_record.WellInfo = well_info[well_id];
                     warning_record.PictureName = data_table.Rows[index]["TBM"].ToString();
                     // Both KD and GD columns must exist to turn off the default size. 20 is the
                     // fallback passed to MyStringToFloat for each of them.
                     if (data_table.Columns.Contains("KD")
                        && data_table.Columns.Contains("GD"))
                     {
                         warning_record.UseDefaultSize = false;
                         warning_record.Width = GlobleManager.MyStringToFloat(data_table.Rows[index]["KD"].ToString(), 20);
                         warning_record.Height = GlobleManager.MyStringToFloat(data_table.Rows[index]["GD"].ToString(), 20);
                     }

                     if(!warning_info.ContainsKey(well_id))
                         warning_info.Add(well_id, warning_record);
                 }
                 catch (Exception e)
                 {
                 }

             }

             return true;
         }       
      

         protected override bool AfterParseDataTable()
         {
             shape_layer = new ShapeLayerWarning(data_manager.Manager.ShapeManager, name, this);

             return true;
         }

        /// <summary>
        /// Assigning replaces the dictionary that the next ParseDataTable run clears and fills.
        /// </summary>
        public Dictionary<String, WarningRecord> WarningInfo
        {
            get
            {
                return warning_info;
            }
            set
            {
                warning_info = value;
            }
        }
    }
}
