/*
 * Loads well rows into WellDataRecord entries keyed by trimmed well id, and records the coordinate
 * extent of the table. BeforeParseDataTable computes the minimum and maximum of JKZBX and JKZBY
 * with DataTable.Compute, stores them in WellGroupSize, and sets the shape manager's default
 * viewport from them. The dictionary built here is what DataManager.GetWellInfo and
 * GetWellDataRecordByWellID hand to other layers, and DataLayerBackGround reads WellGroupSize, so
 * those layers depend on this one being parsed. DataLayerWellNet parses lines made of x y point
 * lists into a ShapeLayerWellNet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utilities.Geometry;
using Utilities.StringFormat;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class WellGroupSize
    {
        /// <summary>
        /// Extent of JKZBX and JKZBY over the table, filled by ParseWellGroupSize. All four values
        /// are 0 until then.
        /// </summary>
        public float XMin;
        public float XMax;
        public float YMin;
        public float YMax;
    }

    /// <summary>
    /// used in parse from DataTable, store the database info etc
    /// </summary>
    [Serializable]
    public class WellDataRecord
    {
        public String WellID;       
        /// <summary>
        /// SJX and SJY are read from JKZBX and JKZBY.
        /// </summary>
        public double SJX;     
        public double SJY;
        /// <summary>
        /// SJX2 and SJY2 stay 0 unless the table has a JDZBX column. When it does, SJX and SJY are
        /// passed as their fallbacks.
        /// </summary>
        public double SJX2;
        public double SJY2;
        public String JB;
        /// <summary>
        /// Filled from the BZ column when that column exists.
        /// </summary>
        public String TXXX;
        public String TBM;
        public override string  ToString()
        {
	         // For example, a well W1 at (100,200) gives "W1,100,200".
	         return WellID+","+SJX+","+SJY;
        }
    }


    /// <summary>
    /// 井位图图层
    /// </summary>
    [Serializable]
    public class DataLayerWell : DataLayer
    {
        private WellGroupSize well_group_size = new WellGroupSize();
        private Dictionary<string, WellDataRecord> well_info = new Dictionary<string, WellDataRecord>();
        

        public DataLayerWell(DataManager data_manager, DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }

        /// <summary>
        /// Returns null instead of throwing for an unknown id. Keys are the trimmed ids, so the
        /// argument must match that form.
        /// </summary>
        public WellDataRecord GetWellDataRecordByWellID(string well_id)
        {
            if (well_info.ContainsKey(well_id))
                return well_info[well_id];

            return null;
        }

        protected override void InitializeFiledNameArray()
        {
            field_name_array = new String[]{
                "JH",  //井号
                "JKZBX", //井口X
                "JKZBY", //井口Y
                "JB"     //井别
            };
        }

        protected override bool BeforeParseDataTable()
        {
            ParseWellGroupSize();
            return true;
        }
        //parse data_table; should be called after calling  InitializeFiledNameArray() and checking_field!
        protected override bool ParseDataTable()
        {
            
            if (data_table == null)
                return false;

            int count = data_table.Rows.Count;

            well_info.Clear();

            for (int index = 0; index < count; index++)
            {
                try
                {
                    WellDataRecord well_record = new WellDataRecord();
                    // The dictionary key is trimmed, while WellID below keeps the raw cell text.
                    String well_id = data_table.Rows[index]["JH"].ToString().Trim();
                    well_record.WellID = data_table.Rows[index]["JH"].ToString();
                    string strSJX = data_table.Rows[index]["JKZBX"].ToString();
                    string strSJY = data_table.Rows[index]["JKZBY"].ToString();
                    // A row with a blank X or Y is dropped before any record is stored.
                    if (strSJX.Trim() == "" || strSJY.Trim() == "")
                        continue;
                    well_record.SJX = StringFormat.ToFloat(data_table.Rows[index]["JKZBX"].ToString());
                    well_record.SJY = StringFormat.ToFloat(data_table.Rows[index]["JKZBY"].ToString());
                    well_record.JB = data_table.Rows[index]["JB"].ToString();

                    if (data_table.Columns.Contains("JDZBX"))
                    {
                        well_record.SJX2 = StringFormat.ToFloat(data_table.Rows[index]["JDZBX"].ToString(), well_record.SJX);
                        well_record.SJY2 = StringFormat.ToFloat(data_table.Rows[index]["JDZBY"].ToString(), well_record.SJY);
                    }
                    if (data_table.Columns.Contains("BZ"))
                    {
                        well_record.TXXX = data_table.Rows[index]["BZ"].ToString();
                    }
                    if (data_table.Columns.Contains("TBM"))
                    {
                        well_record.TBM = data_table.Rows[index]["TBM"].ToString();
                    }

                    // The first row for each trimmed id wins, and later duplicates are dropped
                    // without notice.
                    if(!well_info.ContainsKey(well_id))
                        well_info.Add(well_id, well_record);
                }
                catch (Exception e)
                {
                    
                }
            }

            return true;
        }

        protected override bool AfterParseDataTable()
        {
            shape_layer = new ShapeLayerWell(data_manager.Manager.ShapeManager, name, this);

            return true;
        }

        protected bool ParseWellGroupSize()
        {
            float x_min;
            float x_max;
            float y_min;
            float y_max;

            /* x_min, x_max, y_min, y_max */
            Object x = data_table.Compute("MIN(JKZBX)", "");
            x_min = StringFormat.ToFloat(x.ToString(), 0);
            x = data_table.Compute("MAX(JKZBX)", "");
            x_max = StringFormat.ToFloat(x.ToString(), 0);
            x = data_table.Compute("MIN(JKZBY)", "");
            y_min = StringFormat.ToFloat(x.ToString(), 0);
            x = data_table.Compute("MAX(JKZBY)", "");
            y_max = StringFormat.ToFloat(x.ToString(), 0);

            // Parsing this layer changes the shared viewport as a side effect.
            data_manager.Manager.ShapeManager.Viewport.DefaultViewport(x_min, x_max, y_min, y_max);

            well_group_size.XMin = x_min;
            well_group_size.XMax = x_max;
            well_group_size.YMin = y_min;
            well_group_size.YMax = y_max;

            return true;
        }

        /// <summary>
        /// DataLayerBackGround reads this as its fallback for picture corners.
        /// </summary>
        public WellGroupSize WellGroupSize
        {
            get
            {
                return well_group_size;
            }
        }

        /// <summary>
        /// DataManager.GetWellInfo hands out this same instance, which is cleared and refilled on
        /// each parse.
        /// </summary>
        public Dictionary<string, WellDataRecord> WellInfo
        {
            get
            {
                return well_info;
            }
        }
    }

    public class DataLayerWellNet : DataLayer
    {        
        /// <summary>
        /// record井网
        /// </summary>
        [Serializable]
        public class WellNetDataRecord
        {
            public string DW; //单位
            public string QK;//区块
            public string FL;//分类            
            public int XID;

            /// <summary>
            /// Points in the order they appear in the DD column.
            /// </summary>
            public List<Point> point_list = new List<Point>();
            public float LineWidth = 1;
            public System.Drawing.Color LineColor = System.Drawing.Color.Black;
            /// <summary>
            /// Stays DashStyle.Solid, the enum's zero value, when the table has no XLB column.
            /// </summary>
            public System.Drawing.Drawing2D.DashStyle DashStyle;           
            public string BZ;
        }		

        /// <summary>
        /// key  xid
        /// </summary>
        private Dictionary<String,WellNetDataRecord> well_net_info = new Dictionary<string,WellNetDataRecord>();

        /// <summary>
        /// There is no setter, so callers get the live dictionary that ParseDataTable refills.
        /// </summary>
        public Dictionary<String, WellNetDataRecord> WellNetInfo
        {
            get
            {
                return well_net_info;
            }
          
        }

        public DataLayerWellNet(DataManager data_manager, DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }

        protected override void InitializeFiledNameArray()
        {
            // All five columns are read without Columns.Contains checks, so a table lacking any
            // one of them loses every row.
            field_name_array = new String[]{
                "DW", //单位
                "QK", //区块
                "FL", //分类
                "XID",
                "DD"  //点
            };
        }

        //parse data_table; should be called after calling  InitializeFiledNameArray() and checking_field!
        protected override bool ParseDataTable()
        {        
            if (data_table == null)
                return false;

            int count = data_table.Rows.Count;

            well_net_info.Clear();

            for (int index = 0; index < count; index++)
            {
                try
                {
                    WellNetDataRecord well_net_record = new WellNetDataRecord();
                    well_net_record.DW = data_table.Rows[index]["DW"].ToString().Trim();
                    well_net_record.QK = data_table.Rows[index]["QK"].ToString().Trim();
                    well_net_record.FL = data_table.Rows[index]["FL"].ToString().Trim();
                    well_net_record.XID = StringFormat.ToInt(data_table.Rows[index]["XID"].ToString().Trim());
                    String t_dd = data_table.Rows[index]["DD"].ToString();
                    if (t_dd != "")
                    {
                        // DD holds "x y x y ..." separated by spaces (empty pieces, as from the
                        // trailing space WellNet writes, are skipped); an odd count drops the row.
                        String[] t_point_array = t_dd.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < t_point_array.Length; i += 2)
                        {
                            double x_temp = Double.Parse(t_point_array[i]);
                            double y_temp = Double.Parse(t_point_array[i + 1]);
                            well_net_record.point_list.Add(new Point(x_temp, y_temp));
                        }
                    }
                   
                    if (data_table.Columns.Contains("XKD"))
                    {
                        // 1 is passed as the fallback width for the XKD text.
                        well_net_record.LineWidth = StringFormat.ToFloat(data_table.Rows[index]["XKD"].ToString(), 1);
                    }

                    if (data_table.Columns.Contains("XYS"))
                    {
                        well_net_record.LineColor = StringFormat.ToColor(data_table.Rows[index]["XYS"].ToString());
                    }

                    if (data_table.Columns.Contains("XLB"))
                    {
                        well_net_record.DashStyle = (System.Drawing.Drawing2D.DashStyle)StringFormat.ToInt(data_table.Rows[index]["XLB"].ToString());
                    }

                    if (data_table.Columns.Contains("BZ"))
                    {
                        well_net_record.BZ = data_table.Rows[index]["BZ"].ToString();
                    }

                    // A repeated XID makes Add throw, and the empty catch drops that row, so the
                    // first row with that XID is kept.
                    well_net_info.Add(well_net_record.XID.ToString(), well_net_record);
                }
                catch (Exception e)
                {
                	
                }
            }

            return true;
        }

        protected override bool AfterParseDataTable()
        {
            // Each call replaces shape_layer with a new ShapeLayerWellNet for this layer.
            shape_layer = new ShapeLayerWellNet(data_manager.Manager.ShapeManager, name, this);

            return true;
        }
    }
}
