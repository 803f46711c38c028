/*
 * Reads boundary rows, each an xid with a point list in bjd and an optional mc name, into
 * BoundaryRecord entries keyed by xid. After parsing, CreateDataTableBoundary flattens every
 * record's points into one two-column coordinate table, and then the ShapeLayerBoundary is
 * created. Unlike several other parsers, rows here are not wrapped in a try. A malformed point
 * list therefore ends ParseDataTable with an exception, and the rows parsed before it stay in
 * boundary_info.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utilities.Geometry;

namespace VELVEMEX.ShapeFramework
{
    public class BoundaryRecord
    {        
        public String id;      
        public String name;

        public List<Point> point_list;

        public BoundaryRecord()
        {
            point_list = new List<Point>();
        }
        /// <summary>
        /// Joins id and name with a comma; for example, id "3" and name "A" give "3,A".
        /// </summary>
        public override string ToString()
        {
            return id + "," + name;
        }
    }


    public class DataLayerBoundary : DataLayer
    {
        private Dictionary<string, BoundaryRecord> boundary_info = new Dictionary<string, BoundaryRecord>();
        /// <summary>
        /// boundary_info need setter and getter to to update it shapelayer
        /// </summary>
        public Dictionary<string, BoundaryRecord> BoundaryInfo
        {
            get
            {
                return boundary_info;
            }
            set
            {
                boundary_info = value;
            }
        }

        private DataTable data_table_boundary;
        /// <summary>
        /// A table assigned here is reused by CreateDataTableBoundary, which writes to its 横坐标 and
        /// 纵坐标 columns, so the table must already have both.
        /// </summary>
        public DataTable DataTableBoundary
        {
            get
            {
                return data_table_boundary;
            }
            set
            {
                data_table_boundary = value;
            }
        }

        public DataLayerBoundary(DataManager data_manager, DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }

        protected override void InitializeFiledNameArray()
        {
            field_name_array = new String[2];
            field_name_array[0] = "xid";
            field_name_array[1] = "bjd";
        }

        //parse data_table; should be called after calling  InitializeFiledNameArray() and checking_field!
        protected override bool ParseDataTable()
        {
            // Cleared first so that a reparse holds only the current table's boundaries.
            boundary_info.Clear();

            for (int index = 0; index < data_table.Rows.Count; index++)
            {
                BoundaryRecord single_record = new BoundaryRecord();
                DataRow data_row = data_table.Rows[index];
                String id = data_row["xid"].ToString();
                single_record.id = id;

                String single_record_string = data_table.Rows[index]["bjd"].ToString();

                if (single_record_string != "")
                {
                    // Values may be separated by spaces, commas, newlines or tabs, and runs of
                    // separators collapse into one. For example, "1,2 3,4" gives the points (1,2)
                    // and (3,4). An odd number of values throws on the final pair.
                    String[] mutil_store = single_record_string.Split(" ,\n\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < mutil_store.Length; i += 2)
                    {
                        double x_temp = double.Parse(mutil_store[i]);
                        double y_temp = double.Parse(mutil_store[i + 1]);
                        single_record.point_list.Add(new Point(x_temp, y_temp));
                    }
                }

                // mc is not in the required field list, so a table without it leaves the name empty.
                single_record.name = data_table.Columns.Contains("mc") ? data_table.Rows[index]["mc"].ToString() : String.Empty;
                // The first row for an xid is kept and later rows with the same xid are ignored.
                if (!boundary_info.ContainsKey(id))
                {
                    boundary_info.Add(id, single_record);
                }
            }

            return true;
        }

        protected override bool AfterParseDataTable()
        {
            // Runs before the shape layer is created, so DataTableBoundary is already filled when
            // ShapeLayerBoundary is constructed.
            CreateDataTableBoundary();
            shape_layer = new ShapeLayerBoundary(data_manager.Manager.ShapeManager, name, this);

            return true;
        }

        /// <summary>
        /// create data_table_boundary from boundary_info
        /// </summary>
        public void CreateDataTableBoundary()
        {
            // The table and its columns are created only once. Later calls reuse the table and
            // only remove its rows.
            if (data_table_boundary == null)
            {
                data_table_boundary = new DataTable("边界线");
                data_table_boundary.Columns.Add("横坐标", typeof(double));
                data_table_boundary.Columns.Add("纵坐标", typeof(double));
            }

            data_table_boundary.Clear();

            // Every boundary goes into this single table, one row per point, in the dictionary's
            // enumeration order. With no id column, the table alone cannot show where one boundary
            // ends and the next begins.
            foreach (string id in boundary_info.Keys)
            {
                BoundaryRecord single_record = boundary_info[id];

                for (int i = 0; i < single_record.point_list.Count; i++)
                {
                    DataRow row = data_table_boundary.NewRow();
                    row["横坐标"] = single_record.point_list[i].X;
                    row["纵坐标"] = single_record.point_list[i].Y;
                    data_table_boundary.Rows.Add(row);
                }
            }
        }
    }
}
