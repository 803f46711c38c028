/*
 * Covers GlobleManager.GetMaxRectangle, which reduces four points to their x and y extremes. It
 * also covers DataManager's layer lists and its lookup of a layer name through the static
 * GlobleManager.TableNameToSjyidList map into its DataSet. That map is shared static state, so the
 * second test saves it and restores it in a finally block.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Xunit;

namespace VELVEMEX.Tests
{
    public class RootCoreGlobleManagerTests
    {
        [Fact]
        public void GetMaxRectangleGivesLeftRightTopBottom()
        {
            float xmin, xmax, ymin, ymax;
            // The extremes come from different points: x min -10 and y max 40 from the second
            // point, x max 30 from the first, y min -8 from the third.
            GlobleManager.GetMaxRectangle(new PointF(30, 5), new PointF(-10, 40), new PointF(20, -8), new PointF(0, 0),
                out xmin, out xmax, out ymin, out ymax);

            Assert.Equal(-10f, xmin);
            Assert.Equal(30f, xmax);
            Assert.Equal(-8f, ymin);
            Assert.Equal(40f, ymax);
        }
    }

    public class RootCoreDataManagerTests
    {
        [Fact]
        public void LayerListsAndTablesByDataSourceId()
        {
            DataManager data_manager = new DataManager();

            // 井位图: background first, the wells over the area lines; 开采现状图 adds the pies over the wells.
            Assert.Equal("背景图", data_manager.ShapeWell[0]);
            // The arrays list layer names in drawing order, so a smaller index is drawn earlier
            // and lies underneath.
            Assert.True(System.Array.IndexOf(data_manager.ShapeWell, "含油面积") < System.Array.IndexOf(data_manager.ShapeWell, "井位图"));
            Assert.True(System.Array.IndexOf(data_manager.ShapeCake, "井位图") < System.Array.IndexOf(data_manager.ShapeCake, "开采现状图"));
            Assert.Contains("比例尺", data_manager.ShapePublic);

            DataSet ds = new DataSet();
            ds.Tables.Add("S001");
            data_manager.DataSet = ds;
            Dictionary<string, string> saved = GlobleManager.TableNameToSjyidList;
            try
            {
                // Only 井位图 maps to the id S001. 开采现状图 has no entry, so its lookup must give null.
                GlobleManager.TableNameToSjyidList = new Dictionary<string, string> { { "井位图", "S001" } };
                Assert.Same(ds.Tables["S001"], data_manager.GetDataTableByName("井位图"));
                Assert.Null(data_manager.GetDataTableByName("开采现状图"));
            }
            finally
            {
                GlobleManager.TableNameToSjyidList = saved;
            }
        }
    }
}
