/*
 * Turns rows of a picture table into BackGroundRecord entries, each holding a picture name, two
 * corner points and an angle, and builds a ShapeLayerBackGround over them. Records are keyed by
 * the text of their XH. When all four corner columns exist but a value will not parse, the corners
 * fall back to the extent of the "井位图" well layer held by the same DataManager. A row that throws
 * is logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utilities.Geometry;
using Utilities.StringFormat;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class BackGroundRecord
    {
        /// <summary>
        /// Key of the record in BackGroundInfo. It comes from the XH column when present; otherwise
        /// it is the 1-based row number, so the first row is keyed "1".
        /// </summary>
        public int XH;
        public String PictureName = "TEST.WMF";

        /// <summary>
        /// The defaults (0,0) and (1000,1000) remain when any of the four corner columns is
        /// missing.
        /// </summary>
        public Point LeftTopPoint = new Point(0, 0);
        public Point RightBottomPoint = new Point(1000, 1000);

        /// <summary>
        /// ParseDataTable never sets this, so parsed records keep 0.
        /// </summary>
        public float Angle = 0;
    }

    /// <summary>
    /// 添加图片批注记录 key xh
    /// </summary>
    public class DataLayerBackGround : DataLayer
    {
        private Dictionary<String, BackGroundRecord> background_info = new Dictionary<string, BackGroundRecord>();

        public DataLayerBackGround(DataManager data_manager, DataTable data_table, string layer_name)
            : base(data_manager, data_table, layer_name)
        {
        }

        /// <summary>
        /// background_info should be setter and getter, when update its shapelayer
        /// </summary>
        public Dictionary<String, BackGroundRecord> BackGroundInfo
        {
            get
            {
                return background_info;
            }
            set
            {
                // Assigning here does not rebuild shape_layer. ParseDataTable clears and fills
                // whichever dictionary is assigned at the time it runs.
                background_info = value;
            }
        }

        protected override void InitializeFiledNameArray()
        {
            field_name_array = new String[]{
                "TPMC", //图片名称
                "ZXJX",//左下角X
                "ZXJY",//左下角Y
                "YSJX",//右上角X
                "YSJY",//右上角Y
            };
        }

        //parse data_table; should be called after calling  InitializeFiledNameArray() and checking_field!
        protected override bool ParseDataTable()
        {
            // data_table is used without a null check, so a null table throws out of this method.
            int count = data_table.Rows.Count;
            background_info.Clear();

            for (int index = 0; index < count; index++)
            {
                try
                {
                    BackGroundRecord background_record = new BackGroundRecord();
                    // Without an XH column the records are keyed by row number; a repeated XH makes
                    // Add throw, so only the first row with that XH is kept.
                    background_record.XH = index + 1;
                    if (data_table.Columns.Contains("XH"))
                    {
                        background_record.XH = StringFormat.ToInt(data_table.Rows[index]["XH"].ToString(), 0);
                    }
                    // TPMC is read without a Columns.Contains check, so a table lacking it logs
                    // and skips every row.
                    background_record.PictureName = data_table.Rows[index]["TPMC"].ToString().Trim();
                    if (data_table.Columns.Contains("ZXJX")
                        && data_table.Columns.Contains("ZXJY")
                        && data_table.Columns.Contains("YSJX")
                        && data_table.Columns.Contains("YSJY")
                        )
                    {
                        // If either parse throws, the fallback below runs. When only the second
                        // line fails, LeftTopPoint keeps its parsed value unless the fallback
                        // overwrites it.
                        try
                        {
                            background_record.LeftTopPoint = new Point(double.Parse(data_table.Rows[index]["ZXJX"].ToString()), double.Parse(data_table.Rows[index]["ZXJY"].ToString()));
                            background_record.RightBottomPoint = new Point(double.Parse(data_table.Rows[index]["YSJX"].ToString()), double.Parse(data_table.Rows[index]["YSJY"].ToString()));
                        }
                        catch
                        {
                            try
                            {
                                // If no layer of that name is a DataLayerWell, the cast gives null
                                // and the next line throws. The empty catch then keeps whatever
                                // corners are already set.
                                DataLayerWell data_layer_well = data_manager.GetDataLayerByName("井位图") as DataLayerWell;
                                WellGroupSize wellgroupsize = data_layer_well.WellGroupSize;

                                // For example, wells spanning X 100 to 500 and Y 200 to 800 give
                                // corners (100,200) and (500,800).
                                background_record.LeftTopPoint = new Point(wellgroupsize.XMin, wellgroupsize.YMin);
                                background_record.RightBottomPoint = new Point(wellgroupsize.XMax, wellgroupsize.YMax);
                            }
                            catch
                            {
                            }
                        }
                    }
                    background_info.Add(background_record.XH.ToString(), background_record);
                }
                catch (Exception e)
                {
                    Utilities.Log.Logger.Instance.PrintLine("DataLayerBackGround row " + index + " skipped: " + e.Message);
                }

            }
            return true;
        }

        protected override bool AfterParseDataTable()
        {
            // Each call replaces shape_layer with a new ShapeLayerBackGround built over this
            // layer.
            shape_layer = new ShapeLayerBackGround(data_manager.Manager.ShapeManager, name, this);

            return true;
        }
    }
}
