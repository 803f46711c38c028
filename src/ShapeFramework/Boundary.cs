/*
 * Closed curve whose control points also serve as a clip path. The Path getter builds a polygon
 * from the current points when no path is cached or the invalid flag is set, then clears the flag
 * and returns the same path on later calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 边界线：闭合曲线，其路径（地图坐标）用来裁剪等值线图等图形（ClipRegionType.eInBoundary）。
    /// 路径在第一次使用时生成，之后边界线再被编辑，要“应用边界线”（PathInvalid = true）才重新生成。
    /// </summary>
    [Serializable]
    public class Boundary : Curve
    {
        /// <summary>
        /// Not serialized, so after deserialization the getter rebuilds it from the points.
        /// </summary>
        [NonSerialized]
        private GraphicsPath path = null;
        private bool path_invalid = true;

        /// <summary>
        /// 置为 true 时，下次取 Path 按当前控制点重新生成
        /// </summary>
        [Browsable(false)]
        public bool PathInvalid
        {
            get { return path_invalid; }
            set { path_invalid = value; }
        }

        /// <summary>
        /// 裁剪路径（地图坐标）
        /// </summary>
        [Browsable(false)]
        public GraphicsPath Path
        {
            get
            {
                if (path == null || path_invalid)
                {
                    path = new GraphicsPath();
                    UpdatePointList();
                    // With two or fewer points the path stays empty; a boundary with only two
                    // points gives an empty path.
                    if (point_list.Count > 2)
                    {
                        path.AddPolygon(Utilities.Geometry.Point.ToPointFArray(point_list));
                    }
                    path_invalid = false;
                }
                return path;
            }
        }

        public Boundary()
            : base()
        {
            // Closed is set directly here because this constructor does not go through the base
            // constructor that takes the closed flag.
            this.closed = true;
        }

        public Boundary(ShapeLayer shape_layer)
            : base(shape_layer, true)
        {
        }

        public Boundary(ShapeLayer shape_layer, string name)
            : base(shape_layer, true)
        {
            this.name = name;
            this.caption = name;
        }

        public override Shape Clone()
        {
            // Built with the parameterless constructor, so it starts closed, then filled by Copy
            // from this boundary.
            Boundary boundary = new Boundary();
            boundary.Copy(this);
            return boundary;
        }

        public override string ToString()
        {
            return "Boundary";
        }
    }
}
