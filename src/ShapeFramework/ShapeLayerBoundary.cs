/*
 * Turns the boundary records of a boundary data layer into Boundary shapes, one per record key,
 * each named and captioned from its record and filled with that record's points in order. Both
 * constructors mark the layer for saving to the database; the fuller one also turns dragging off,
 * and the shorter one reaches it by passing no data layer.
 */
using Utilities.Geometry;
using Utilities.Drawing;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 继承于ShapeLayer类，用于显示边界线
    /// </summary>
    public class ShapeLayerBoundary : ShapeLayer
    {
        public ShapeLayerBoundary(ShapeManager shape_manager, string name)
            :this(shape_manager, name, null)
        {
            this.save_to_database = true;
        }
        /// <summary>
        /// ShapeLayerBoundary 构造函数
        /// </summary>
        /// <param name="shape_manager">控制器</param>
        /// <param name="name">名称</param>
        /// <param name="data_layer">所属数据图层</param>
        public ShapeLayerBoundary(ShapeManager shape_manager, string name, DataLayerBoundary data_layer)
            : base(shape_manager, name, data_layer)//在基类里，重置data_layer
        {
            CanDrag = false;
            this.save_to_database = true;
        }

        /// <summary>
        /// 生成图元
        /// </summary>
        /// <returns>是否成功</returns>
        public override bool CreateShapes()
        {
            // Shapes are built only when the base creation step succeeds.
            if (base.CreateShapes())
            {
                DataLayerBoundary boundary_layer = data_layer as DataLayerBoundary;

                // The as-cast gives null when no data layer was passed or it is not a
                // DataLayerBoundary, and then no shapes are made.
                if (boundary_layer != null)//有时数据图层为空
                {
                    foreach (string key in boundary_layer.BoundaryInfo.Keys)
                    {
                        BoundaryRecord o = boundary_layer.BoundaryInfo[key];
                        Boundary shapei = new Boundary(this, key);
                        shapei.Name = o.name;
                        shapei.Caption = o.name;
                        for (int i = 0; i < o.point_list.Count; i++)
                        {
                            shapei.Add(o.point_list[i]);
                        }
                    }
                }
            }
            return false;
        }

        public override string ToString()
        {
            return "ShapeLayerFault";
        }

    }
}
