/*
 * Defines point-marker styles with explicit codes and internal line drawing styles numbered
 * implicitly from zero.
 */
using System.Drawing;

namespace VELVEMEX
{
    public enum CurvePtStyles
    { 
        Rectangle=1,
        Circle=2,
        Triangle=3,
        DownTriangle=4,
        Cross=5,
        DiagCross=6,
        Star=7,
        Diamond=8,
        SmallDot=9,
        /// <summary>
        /// Nothing is declared out of order but holds zero, so it is the enum's default value.
        /// </summary>
        Nothing=0,

        LeftTriangle=10,
        RightTriangle=11,

        Sphere=12,//圆球
        PolishedSphere=13//高光泽度的图形
    
    };



    enum LineTypes
    {
        psSolid,
        psDash,
        psDot,
        psDashDot,
        psDashDotDot, // line drawing styles
        psClear,
        psInsideFrame // line drawing styles
    };
}
