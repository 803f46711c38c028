/*
 * Projects a longitude/latitude pair in degrees onto a transverse Mercator grid over a chosen
 * ellipsoid. The constructor defaults or SetProjection fix the scale factor, false easting and
 * northing, and central meridian. Each ProjectioTOGeographic call first loads the ellipsoid
 * through SetCoordType, then overwrites its ref arguments with easting and northing.
 */
using System;

namespace VELVEMEX.全局管理
{
    public class CoordTransform
    {
        double K0;
        double FE;
        double FN;
        double L0;
        double L0_;
        double a, b, alpha, d, e1, e2;

        /// <summary>
        /// Defaults are a scale factor of 0.9996, a false easting of 500000, and a central meridian
        /// of 87 degrees.
        /// </summary>
        public CoordTransform()
        {
            K0 = 0.9996;
            FE = 500000;
            FN = 0.0;
            L0 = 87;
            L0_ = L0 * System.Math.PI / 180;
        }

        /// <summary>
        /// L0_ is recomputed here because the projection reads only the radian form of the central
        /// meridian.
        /// </summary>
        public void SetProjection(double ko, double fe, double fn, double l)
        {
            this.K0 = ko;
            this.FE = fe;
            this.FN = fn;
            this.L0 = l;
            L0_ = L0 * System.Math.PI / 180;
        }

        /// <summary>
        /// Derives the semi-minor axis from the flattening, then the first (e1) and second (e2)
        /// eccentricities. Any other enum value leaves a and b as an earlier call set them.
        /// </summary>
        private void SetCoordType(CoordType coordType)
        {
            switch (coordType)
            {
                case CoordType.BeiJing54:
                    a = 6378245;
                    alpha = 1 / 298.3;
                    b = a - a * alpha;
                    break;
                case CoordType.XiAn80:
                    a = 6378140;
                    alpha = 0.003352813177897;
                    b = a - a * alpha;
                    break;
            }
            d = 6;
            e1 = System.Math.Sqrt(1 - System.Math.Pow(b / a, 2));
            e2 = System.Math.Sqrt(System.Math.Pow(a / b, 2) - 1);
        }

        /// <summary>
        /// X enters as longitude and Y as latitude, both in degrees. On return X holds the easting
        /// and Y the northing.
        /// </summary>
        public void ProjectioTOGeographic(ref double X, ref double Y, CoordType coordType)
        {
            SetCoordType(coordType);
            double A, B, C, D, E, F;
            double x, y, o, n, yt, W;

            x = (X) * System.Math.PI / 180;
            y = (Y) * System.Math.PI / 180;
            o = System.Math.Pow(System.Math.Tan(y), 2);
            n = (System.Math.Pow(e2, 2)) * (System.Math.Pow(System.Math.Cos(y), 2));
            // yt is the longitude offset from the central meridian in radians, scaled by the
            // cosine of the latitude.
            yt = (x - L0_) * (System.Math.Cos(y));

            A = ((1 - System.Math.Pow(e1, 2) / 4.0 - 3 * (System.Math.Pow(e1, 4)) / 64 - 5 * (System.Math.Pow(e1, 6)) / 256) * y);
            B = System.Math.Sin(2 * y) * (3 * (System.Math.Pow(e1, 2)) / 8 + 3 * (System.Math.Pow(e1, 4)) / 32 + 45 * (System.Math.Pow(e1, 6)) / 1024);
            C = (15 * (System.Math.Pow(e1, 4)) / 256.0 + 45 * (System.Math.Pow(e1, 6)) / 1024) * System.Math.Sin(4 * y);
            D = 35 * (System.Math.Pow(e1, 6)) / 3072 * System.Math.Sin(6 * y);
            // F is the meridian arc length from the equator, built from a series in e1.
            F = a * (A - B + C - D);

            W = a / (System.Math.Sqrt(1 - (System.Math.Pow(e1, 2)) * (System.Math.Pow(System.Math.Sin(y), 2))));
            E = W * System.Math.Tan(y) * (System.Math.Pow(yt, 2) / 2 + (5 - o + 9 * n + 4 * (System.Math.Pow(n, 2))) * (System.Math.Pow(yt, 4)) / 24);

            // A point on the central meridian has yt = 0, so Y = FN + K0·F and X = FE, which is
            // 500000 by default.
            Y = this.FN + this.K0 * (F + E + ((61 - 58 * o + System.Math.Pow(o, 2) + 600 * n - 330 * (System.Math.Pow(e2, 2))) * (System.Math.Pow(yt, 6)) / 720));

            X = this.FE + K0 * W * (yt + (1 - o + n) * ((System.Math.Pow(yt, 3)) / 6) + (5 - 18 * o + (System.Math.Pow(o, 2)) + 72 * n - 58 * (System.Math.Pow(e2, 2))) * ((System.Math.Pow(yt, 5)) / 120));
        }
    }
}
