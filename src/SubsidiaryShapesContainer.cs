/*
 * Builds a container that holds one decoration shape chosen by the graphic type string: a caption,
 * a legend, a compass or a scale bar. Any other type leaves the container empty. Rotating a
 * compass container adds the angle to the compass's own angle before the base rotation runs.
 */
using System;
using System.Data;

namespace VELVEMEX
{
    /// <summary>
    /// 标注容器
    /// </summary>
    [Serializable()]
    class SubsidiaryShapesContainer : ContainerBase
    {
        /// <summary>
        /// 构造函数，用于创建不同类型的图例。
        /// </summary>
        /// <param name="vGraphicType">GraphicsType类型的其中之一。</param>
        public SubsidiaryShapesContainer(string vGraphicType)
        {
            this.GraphicType = vGraphicType;
            switch (vGraphicType)
            {
                case "标题":
                    ShapeCaption caption = new ShapeCaption(this);
                    DataTable CaptionDataTable = GlobleManager.Data_Manage.GetDataTableByName(vGraphicType);
                    string Caption = "";
                    // The caption text is the first cell of the first row of the data table named
                    // after the type. When there is no table or no row, the current selection's
                    // CAPTION is used instead.
                    if (CaptionDataTable != null && CaptionDataTable.Rows.Count > 0)
                    {
                        Caption = CaptionDataTable.Rows[0][0].ToString();
                    }
                    else
                    {
                        Caption = GlobleManager.shape_manager.CurrentSelectNews.CAPTION; 
                    }
                    // Setting CaptionText repaints the caption and writes the text into the shared
                    // parameters; this runs before the shape joins the list.
                    caption.CaptionText = Caption;
                    this.ShapeControl.ShapeList.Add(caption);
                    break;
                case "图例":
                    ShapeLegends legend = new ShapeLegends(this);
                    this.ShapeControl.AddShapeList(legend);
                    legend.FromDataTable(GlobleManager.Data_Manage.GetDataTableByName(vGraphicType));
                    break;
                case "指北针":
                    ShapeCompass compass = new ShapeCompass(this);
                    this.ShapeControl.ShapeList.Add(compass);
                    break;
                case "比例尺":
                    ShapeScale scale = new ShapeScale(this);
                    this.ShapeControl.ShapeList.Add(scale);
                    break;
            }
        }

        public override void Rotate(float angle)
        {
            if (GraphicType == "指北针")
            {
                // The constructor adds the compass as the only shape of a compass container, which
                // is why it is looked up at index 0.
                ShapeCompass compass = this.ShapeControl.ShapeList[0] as ShapeCompass;
                if (compass != null)
                    compass.CompassAngle += angle;
            }
            base.Rotate(angle);
        }
    }
}
