/*
 * Builds an isoline layer and a colour-level layer. It puts the isolines at the front of the shape
 * list and adds the colour levels at the end. One constructor loads its tables by name, including
 * the fault-line table, and passes no boundary. The other takes source, fault and boundary tables
 * directly and leaves GraphicType unset.
 */
using System.Data;

namespace VELVEMEX
{
    /// <summary>
    /// 等值线容器
    /// </summary>
    class IsolineShapeContainer : ContainerBase
    {
        /// <summary>
        /// 等值线容器
        /// </summary>
        /// <param name="vGraphicType">数据类型</param>
        public IsolineShapeContainer(string vGraphicType)
        {
            this.GraphicType = vGraphicType;

            DataTable mpDataTable = GlobleManager.Data_Manage.GetDataTableByName(vGraphicType);
            DataTable dropFaultDataTable = GlobleManager.Data_Manage.GetDataTableByName("断层线");

            // 添加等值线
            ShapeIsoline IsolineShape = new ShapeIsoline();
            IsolineShape.CreateIsoline(mpDataTable,dropFaultDataTable, null);
            // CreateIsoline must run first, because the colour level below links to the isolines
            // it produces.
            ShapeControl.ShapeList.Insert(0, IsolineShape);

            // 添加颜色分级
            ShapeColorLevel newColorLevel = new ShapeColorLevel();
            newColorLevel.LinkIsolines(IsolineShape.isolines);
            ShapeControl.ShapeList.Add(newColorLevel);
        }

        /// <summary>
        /// 创建服务器平台显示等值线图层
        /// </summary>
        public IsolineShapeContainer(DataTable source_data, DataTable fault_data,DataTable boundary_data)
        {
            // 添加等值线
            ShapeIsoline IsolineShape = new ShapeIsoline();
            // The same steps as the other constructor, but the boundary table is passed through
            // instead of null.
            IsolineShape.CreateIsoline(source_data,fault_data,boundary_data);
            ShapeControl.ShapeList.Insert(0, IsolineShape);

            // 添加颜色分级
            ShapeColorLevel newColorLevel = new ShapeColorLevel();
            newColorLevel.LinkIsolines(IsolineShape.isolines);
            ShapeControl.ShapeList.Add(newColorLevel);
        }
    }
}
