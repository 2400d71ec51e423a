using System;
using System.Drawing;
using System.Linq;

namespace BelneLin.Helpers
{
    public static class MathHelper
    {
        /// <summary>
        /// Get distance between 2 points
        /// </summary>
        /// <param name="p1">First point</param>
        /// <param name="p2">Second point</param>
        /// <returns>Distance</returns>
        public static int PointDistance(Point p1, Point p2) =>
            (int)Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2));

        /// <summary>
        /// Determines if the specified point is over the specified line, within the snap distance required.
        /// </summary>
        /// <param name="p0">Vertex 1 of the line</param>
        /// <param name="p1">Vertex 2 of the line</param>
        /// <param name="pt">The point (x, y) to check if over the line</param>
        /// <param name="epsilon">The distance required for the point to snap to the line</param>
        /// <returns>True if the point is over the line</returns>
        public static bool IsPointOverLine(Point p0, Point p1, Point pt, float epsilon)
        {
            int xMin = Math.Min(p1.X, p0.X);
            int xMax = Math.Max(p1.X, p0.X);
            int yMin = Math.Min(p1.Y, p0.Y);
            int yMax = Math.Max(p1.Y, p0.Y);

            // Points outside the bounding box of the segment, widened by the snap distance, are
            // rejected before the distance test, so the line is treated as a finite segment.
            if (pt.X > xMax + epsilon || pt.X < xMin - epsilon)
                return false;

            if (pt.Y > yMax + epsilon || pt.Y < yMin - epsilon)
                return false;

            double A = p1.X - p0.X;
            double B = p1.Y - p0.Y;
            // D is the segment length; E below is the perpendicular distance from pt to the
            // infinite line through p0 and p1.
            double D = Math.Sqrt(Math.Pow(A, 2) + Math.Pow(B, 2));
            double E = Math.Abs((A) * (pt.Y - p0.Y) - (B) * (pt.X - p0.X)) / D;

            return E >= 0 && E <= epsilon;
        }

        /// <summary>
        /// Returns true only for a proper crossing: touching endpoints or collinear overlap give
        /// false because the products must be strictly negative.
        /// </summary>
        public static bool Intersection(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            double p1x = x2 - x1;
            double p1y = y2 - y1;
            double p2x = x4 - x3;
            double p2y = y4 - y3;

            double a1 = -p1y;
            double b1 = +p1x;
            double d1 = -(a1 * x1 + b1 * y1);

            double a2 = -p2y;
            double b2 = +p2x;
            double d2 = -(a2 * x3 + b2 * y3);

            // The sign shows on which side of line 2 each endpoint of segment 1 lies; a crossing
            // needs opposite signs on both lines.
            double seg1_line2_start = a2 * x1 + b2 * y1 + d2;
            double seg1_line2_end = a2 * x2 + b2 * y2 + d2;

            double seg2_line1_start = a1 * x3 + b1 * y3 + d1;
            double seg2_line1_end = a1 * x4 + b1 * y4 + d1;

            if (seg1_line2_start * seg1_line2_end >= 0 || seg2_line1_start * seg2_line1_end >= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Determines if the specified point is inside the polygon
        /// </summary>
        /// <param name="point">The point to check</param>
        /// <param name="polygon">Polygon to check</param>
        /// <returns>True if the point is inside the polygon</returns>
        public static bool IsPointInPolygon(Point point, Point[] polygon)
        {
            var polySides = polygon.Length;
            var j = 0;
            var oddNodes = false;
            float xP = point.X, yP = point.Y;
            // The loop starts with the last vertex as the previous one, so the closing edge back
            // to the first vertex is included.
            var pt = polygon[polySides - 1];
            float xi = pt.X, yi = pt.Y;
            while (j < polySides)
            {
                var xj = xi;
                var yj = yi;
                pt = polygon[j++];
                xi = pt.X;
                yi = pt.Y;
                // Ray casting: each edge that straddles the point's Y and lies to the right of the
                // point flips the inside flag, and an odd count of crossings means inside.
                oddNodes ^= ((yi > yP) ^ (yj > yP)) && (xP - xi) < (yP - yi) * (xj - xi) / (yj - yi);
            }

            return oddNodes;
        }
    }
}
