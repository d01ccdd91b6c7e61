/*
 * Gives plane distances between two points, and from a point to the nearest point of a segment.
 */
using System;
using System.Drawing;

namespace PetriNetBase
{
    public static class GeometryHelper
    {
        public static double Distance(Point p1, Point p2)
        {
            double dx = p1.X - p2.X;
            double dy = p1.Y - p2.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Distance of p from the segment a-b.
        /// </summary>
        public static double DistanceFromSegment(Point p, Point a, Point b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            double lengthSquared = dx * dx + dy * dy;
            // A zero-length segment is a single point, and the division below would divide by
            // zero.
            if (lengthSquared == 0)
                return Distance(p, a);
            double t = ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSquared;
            // Clamping moves a point beyond an end onto that end: a=(0,0), b=(10,0), p=(15,5)
            // gives t=1.5, clamped to 1, so the distance is 5.
            t = Math.Max(0, Math.Min(1, t));
            double x = a.X + t * dx - p.X;
            double y = a.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y);
        }
    }
}
