/*
 * Groups the shape framework's public enums for picture formats, border editing handles, toolbar
 * modes, draw types and clipping regions.
 */
using System;
using System.Windows.Forms;

using VELVEMEX.全局管理;

namespace VELVEMEX.ShapeFramework
{
    public enum PictureType
    {
        /// <summary>
        /// Values are pinned explicitly, so reordering members keeps their numbers.
        /// </summary>
        BmpFile = 0,
        MetaFile = 1,
        GifFile = 2
    };

    public enum BorderEditState
    {
        eNone,
        eLeftTop,
        eRightTop,
        eRightBottom,
        eLeftBottom,
        eLeft,
        eTop,
        eRight,
        eBottom,
        eRotate,
        eRegion,
        /// <summary>
        /// eCount equals 11, the number of members declared before it.
        /// </summary>
        eCount
    };

    public enum ToolbarState
    {
        eSelect,
        eShapeTool,
        eDragView,
        eZoom,
        eCreateLine,
        eCreateRectangle,
        eCreateLines,
        eCreatePolygon,
        eCreateMeasureLength,
        eCreateMeasureArea,
        eCreateText,
        eCreateWellNet,
        /// <summary>
        /// Here eCount equals 12, one past eCreateWellNet.
        /// </summary>
        eCount
    };

    [Serializable]
    public enum DrawType
    {
        BZT,
        ZZT
    };

    public enum ClipRegionType
    {
        eAll,
        eInCanvas, // inside of canvas(drawpanel)
        eInBoundary // inside of boundary
    };

}
