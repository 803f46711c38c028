/*
 * Loads line annotations from a DataTable into AuxiliaryLine records keyed by the text of their
 * XID, then builds the ShapeLayerAuxiliaryLine for this layer. ParseDataTable rebuilds
 * AuxiliaryLineInfo on every call. XID and DD are read from every row; every other column is read
 * only when the table has it, so an absent column leaves that field at its default. A row that
 * throws while parsing is logged with its index and dropped, and the remaining rows still load.
 * AfterParseDataTable passes this layer to the shape layer it creates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utilities.Geometry;
using Utilities.StringFormat;

namespace VELVEMEX.ShapeFramework
{
    public class DataLayerAuxiliaryLine : DataLayer
    {
        /// <summary>
        /// record管线数据
        /// </summary>
        [Serializable]
        public class AuxiliaryLine
        {      
            /// <summary>
            /// Key of the record in AuxiliaryLineInfo, stored as decimal text; for example, XID 7
            /// is stored under the key "7".
            /// </summary>
            public int XID;
            public string DW = "样例单位";//单位
            public string QK = "样例区块";  //区块
            public string FL = ""; //分类
            public string MC = "";//文字            
            /// <summary>
            /// Read from the XLB column as an integer cast to DashStyle. Without that column it
            /// stays at the enum's zero value, DashStyle.Solid.
            /// </summary>
            public System.Drawing.Drawing2D.DashStyle XLB;
            /// <summary>
            /// Points in the order they appear in the DD column; the list stays empty when DD is
            /// empty.
            /// </summary>
            public List<Point> DD = new List<Point>();//点
            public System.Drawing.Color XYS = System.Drawing.Color.Black;
            /// <summary>
            /// Line width. It is 1 unless the XKD column exists, and 1 is also the fallback passed
            /// to ToFloat for that column.
            /// </summary>
            public float XKD = 1;
            /// <summary>
            /// SFBH, SFYH and SFTC become true only when their column text is exactly "1". Any
            /// other text, such as "true" or " 1", gives false.
            /// </summary>
            public bool SFBH = false;//是否保护
            public bool SFYH = false;//是否隐藏
            public bool SFTC = false;//是否透出
            public System.Drawing.Color TCYS = System.Drawing.Color.FromArgb(100, 100, 100, 100);//透出颜色
            public string BZ;//备注
            public string PZR = "";//批注人
            /// <summary>
            /// Holds the time the record object was created, and is replaced only when the table
            /// has an XGSJ column.
            /// </summary>
            public DateTime XGSJ = DateTime.Now;//修改时间
        }		

        /// <summary>
        /// Returns the same dictionary instance that ParseDataTable clears and refills, so a caller
        /// holding it sees each new parse.
        /// </summary>
        public Dictionary<string, AuxiliaryLine> AuxiliaryLineInfo
        {
            get
            {
                return auxiliary_line_info;
            }
        }
        private Dictionary<string, AuxiliaryLine> auxiliary_line_info = new Dictionary<string, AuxiliaryLine>();

        public DataLayerAuxiliaryLine(DataManager data_manager, DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }
        /// <summary>
        /// XID and DD are the only columns read without a Columns.Contains check, so a table
        /// lacking either loses every row to the catch below.
        /// </summary>
        protected override void InitializeFiledNameArray()
        {
            field_name_array = new String[]{
                "XID",
                "DD"
            };
        }

        protected override bool ParseDataTable()
        {
            // A null table cannot be parsed, and the method reports this by returning false.
            if (data_table == null)
                return false;

            int count = data_table.Rows.Count;

            // Cleared first so that records from an earlier parse do not stay alongside the new
            // ones.
            auxiliary_line_info.Clear();

            for (int index = 0; index < count; index++)
            {
                try
                {
                    AuxiliaryLine record = new AuxiliaryLine();
                    record.XID = StringFormat.ToInt(data_table.Rows[index]["XID"].ToString().Trim());
                    if (data_table.Columns.Contains("MC"))
                    {
                        record.MC = data_table.Rows[index]["MC"].ToString();
                    }
                    String t_dd = data_table.Rows[index]["DD"].ToString();
                    if (t_dd != "")
                    {
                        // Points are "x y" pairs split on spaces (empty pieces, as from the
                        // trailing space AuxiliaryLine writes, are skipped); an odd count discards the row.
                        String[] t_point_array = t_dd.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < t_point_array.Length; i += 2)
                        {
                            double x_temp = Double.Parse(t_point_array[i]);
                            double y_temp = Double.Parse(t_point_array[i + 1]);
                            record.DD.Add(new Point(x_temp, y_temp));
                        }
                    }
                                    
                                          
                    if (data_table.Columns.Contains("FL"))
                    {
                        record.FL = data_table.Rows[index]["FL"].ToString();
                    }

                    if (data_table.Columns.Contains("XLB"))
                    {
                        // Any integer is cast as is, so a value outside the DashStyle members
                        // still ends up stored in XLB.
                        record.XLB = (System.Drawing.Drawing2D.DashStyle)StringFormat.ToInt(data_table.Rows[index]["XLB"].ToString());
                    }

                    if (data_table.Columns.Contains("XYS"))
                    {
                        record.XYS = StringFormat.ToColor(data_table.Rows[index]["XYS"].ToString());
                    }

                    if (data_table.Columns.Contains("XKD"))
                    {
                        record.XKD = StringFormat.ToFloat(data_table.Rows[index]["XKD"].ToString(), 1);
                    }

                    if (data_table.Columns.Contains("SFBH"))
                    {
                        record.SFBH = data_table.Rows[index]["SFBH"].ToString() == "1";
                    }

                    if (data_table.Columns.Contains("SFYH"))
                    {
                        record.SFYH = data_table.Rows[index]["SFYH"].ToString() == "1";
                    }

                    if (data_table.Columns.Contains("SFTC"))
                    {
                        record.SFTC = data_table.Rows[index]["SFTC"].ToString() == "1";
                    }

                    if (data_table.Columns.Contains("TCYS"))
                    {
                        record.TCYS = StringFormat.ToColor(data_table.Rows[index]["TCYS"].ToString());
                    }

                    if (data_table.Columns.Contains("BZ"))
                    {
                        record.BZ = data_table.Rows[index]["BZ"].ToString();
                    }

                    if (data_table.Columns.Contains("PZR"))
                    {
                        record.PZR = data_table.Rows[index]["PZR"].ToString();
                    }

                    if (data_table.Columns.Contains("XGSJ"))
                    {
                        record.XGSJ = StringFormat.ToDateTime(data_table.Rows[index]["XGSJ"].ToString());
                    }

                    // Dictionary.Add throws on a repeated key, so a later row with the same XID
                    // goes to the catch and the first such row is kept.
                    auxiliary_line_info.Add(record.XID.ToString(), record);
                }
                catch (Exception e)
                {
                    // The failure is only logged, so one bad row never stops the load and the
                    // method still returns true.
                    Utilities.Log.Logger.Instance.PrintLine("DataLayerAuxiliaryLine row " + index + " skipped: " + e.Message);
                }
            }

            return true;
        }

        protected override bool AfterParseDataTable()
        {
            // Each call replaces shape_layer with a new ShapeLayerAuxiliaryLine under this layer's
            // name, which needs data_manager.Manager.ShapeManager to exist.
            shape_layer = new ShapeLayerAuxiliaryLine(data_manager.Manager.ShapeManager, name, this);

            return true;
        }
    }
}
