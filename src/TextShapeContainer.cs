/*
 * Loads the data table named by the graphic type and creates one text shape per row, filled from
 * that row's fields. With no table or no rows the container stays empty.
 */
using System.Data;

namespace VELVEMEX
{
    [System.Serializable]
    class TextShapeContainer:ContainerBase
    {
        public TextShapeContainer(string vGraphicType)
        {
            this.GraphicType = vGraphicType;
            DataTable = GlobleManager.Data_Manage.GetDataTableByName(vGraphicType);
            if (DataTable != null)
            {
                DataRow[] rows = DataTable.Select();
                if (rows.Length > 0)
                {
                    ShapeText newshapetext;
                    foreach (DataRow row in rows)
                    {
                        newshapetext = new ShapeText(this);
                        newshapetext.FromDataRow(row);
                        ShapeControl.AddShapeList(newshapetext);
                    }
                }
            }
        }
    }
}
