/*
 * Reads fault lines from a table with one row per line ID and a packed coordinate string, and
 * builds a FaultRecord of x,y points for each ID. After parsing, the records are flattened into a
 * second table with one row per point, and a ShapeLayerFault is then created over this layer. The
 * dictionary and the flattened table are exposed through FaultInfo and DataTableFault.
 */
using System;
using System.Collections.Generic;
using Utilities.Geometry;

namespace VELVEMEX.ShapeFramework
{
    public class FaultRecord
    {
        /// <summary>
        /// Key of the record in fault_info, copied from the "线ID" column.
        /// </summary>
        public string id;
        public string name;
        public int type;
        public List<Point> point_list;

        public FaultRecord()
        {
            point_list = new List<Point>();
        }

        /// <summary>
        /// Joins id, name and type with commas, for example "F1,North,0".
        /// </summary>
        public override string ToString()
        {
            return id + "," + name + "," + type;
        }
    }
    /// <summary>
    /// 断层绘图
    /// </summary>
    public class DataLayerFault : DataLayer
    {
        /// <summary>
        /// The field initializer runs before the base constructor calls ParseDataTable, so the
        /// dictionary already exists when parsing starts.
        /// </summary>
        private Dictionary<string, FaultRecord> fault_info = new Dictionary<string, FaultRecord>();

        public Dictionary<string, FaultRecord> FaultInfo
        {
            get { return fault_info; }
            set { fault_info = value; }
        }

        private System.Data.DataTable data_table_fault;

        public System.Data.DataTable DataTableFault
        {
            get
            {
                return data_table_fault;
            }
            set
            {
                data_table_fault = value;
            }
        }

        public DataLayerFault(DataManager data_manager, System.Data.DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }

        protected override void InitializeFiledNameArray()
        {
            // "名称" is read during parsing but is not listed here; a table without it gives faults
            // with no name.
            field_name_array = new string[] { "线ID", "断层点" };
        }

        protected override bool ParseDataTable()
        {
            // Each row becomes one FaultRecord; when an ID repeats, only the first row's record is
            // kept and later rows are dropped.
            for (int i = 0; i < data_table.Rows.Count; i++)
            {
                FaultRecord fr = new FaultRecord();
                string id = data_table.Rows[i]["线ID"].ToString();
                fr.id = id;

                string point = data_table.Rows[i]["断层点"].ToString();
                // Coordinates come in x,y pairs split on space, comma, newline or tab. Repeated
                // separators are skipped, and an odd count
                // overruns the array.
                if (point != "")
                {
                    char[] ch = " ,\n\t".ToCharArray();
                    // For example "1.5 2,3\t4" splits into four entries and gives the points
                    // (1.5,2) and (3,4).
                    string[] xyz = point.Split(ch, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < xyz.Length; j += 2)
                    {
                        double x = double.Parse(xyz[j]);
                        double y = double.Parse(xyz[j + 1]);
                        fr.point_list.Add(new Point(x, y));
                    }
                }
                fr.name = data_table.Columns.Contains("名称") ? data_table.Rows[i]["名称"].ToString() : String.Empty;

                if (!fault_info.ContainsKey(id))
                {
                    fault_info.Add(id, fr);
                }
            }
            return true;
        }

        protected override bool AfterParseDataTable()
        {
            // When called from the constructor this field is still null, so a new table named "断层"
            // is created here.
            if (data_table_fault == null)
            {
                data_table_fault = new System.Data.DataTable("断层");
            }
            data_table_fault.Clear();

            // The flattened form has three columns: line ID, x and y.
            data_table_fault.Columns.Add("线ID", typeof(string));
            data_table_fault.Columns.Add("横坐标", typeof(double));
            data_table_fault.Columns.Add("纵坐标", typeof(double));

            // Row order follows the dictionary's key enumeration, and each record's points keep
            // their parsed order.
            foreach (string key in fault_info.Keys)
            {
                FaultRecord fr = fault_info[key];

                for (int i = 0; i < fr.point_list.Count; i++)
                {
                    System.Data.DataRow row = data_table_fault.NewRow();
                    row["线ID"] = key;
                    row["横坐标"] = fr.point_list[i].X;
                    row["纵坐标"] = fr.point_list[i].Y;
                    data_table_fault.Rows.Add(row);
                }
            }

            // The shape layer is created only after the flattened table is filled, using the
            // ShapeManager reached through data_manager.Manager.
            shape_layer = new ShapeLayerFault(data_manager.Manager.ShapeManager, name, this);

            return true;
        }
    }
}
