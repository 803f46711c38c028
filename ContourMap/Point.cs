/*
 * Holds one contour coordinate as two public mutable double fields, set by the constructor and
 * marked serializable.
 */
using System;

namespace ContourMap
{
    /// <summary>
    /// 等值线坐标点（物理坐标）
    /// </summary>
    [Serializable]
    public class Point
    {
        public double X;
        public double Y;

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
