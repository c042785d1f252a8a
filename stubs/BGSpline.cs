// Replacement for the BansheeGz BG Curve package: the curve's points taken as a polyline, with the
// length and closest-point maths the race ranking uses.
using System.Collections.Generic;
using UnityEngine;

namespace BansheeGz.BGSpline.Curve
{
    public interface BGCurvePointI
    {
        Vector3 PositionWorld { get; set; }
    }

    public class BGCurvePoint : BGCurvePointI
    {
        public BGCurvePoint(BGCurve curve, Vector3 position) { PositionWorld = position; }
        public Vector3 PositionWorld { get; set; }
    }

    public class BGCurve : MonoBehaviour
    {
        readonly List<BGCurvePointI> points = new List<BGCurvePointI>();
        public BGCurvePointI[] Points { get { return points.ToArray(); } }
        public void AddPoint(BGCurvePointI point) { points.Add(point); }
    }
}

namespace BansheeGz.BGSpline.Components
{
    using BansheeGz.BGSpline.Curve;

    /// <summary>
    /// In this stub the curve is straight segments between the points, so GetDistance and
    /// CalcPositionByClosestPoint work on a polyline. The package's BGCcMath measures along the
    /// Bezier curve, using the points' control handles.
    /// </summary>
    public class BGCcMath : MonoBehaviour
    {
        BGCurvePointI[] Points { get { return GetComponent<BGCurve>().Points; } }

        public float GetDistance()
        {
            BGCurvePointI[] p = Points;
            float length = 0;
            for (int i = 1; i < p.Length; i++) length += Vector3.Distance(p[i - 1].PositionWorld, p[i].PositionWorld);
            return length;
        }

        /// <summary>The closest point on the curve, and the distance along the curve to it.</summary>
        public Vector3 CalcPositionByClosestPoint(Vector3 position, out float distance)
        {
            BGCurvePointI[] p = Points;
            Vector3 best = p[0].PositionWorld;
            float bestGap = float.MaxValue, along = 0;
            distance = 0;
            for (int i = 1; i < p.Length; i++)
            {
                Vector3 a = p[i - 1].PositionWorld, ab = p[i].PositionWorld - a;
                float length = ab.magnitude;
                float t = length > 0 ? Mathf.Clamp01(Vector3.Dot(position - a, ab) / (length * length)) : 0;
                Vector3 q = a + ab * t;
                float gap = Vector3.Distance(position, q);
                if (gap < bestGap)
                {
                    bestGap = gap;
                    best = q;
                    distance = along + length * t;
                }
                along += length;
            }
            return best;
        }
    }
}
