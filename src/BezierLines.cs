using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws cubic Bezier curves as lines, each on its own child object.
/// </summary>
public class BezierLines : MonoBehaviour
{
    private List<GameObject> m_Curves = new List<GameObject>();

    /// <summary>
    /// points holds the start, the two control points and the end; the curve is sampled every
    /// step of t from 0 to 1, so a step of 0.02 gives 51 line points.
    /// </summary>
    public void AddCurve(Vector3[] points, Color startColor, Color endColor, float width, float step)
    {
        // The small margin keeps float error (1 / 0.02f is a hair over 50) from adding a point.
        int count = Mathf.CeilToInt(1f / step - 0.0001f) + 1;
        var positions = new Vector3[count];
        for (int i = 0; i < count; ++i)
        {
            float t = Mathf.Min(i * step, 1f);
            float u = 1f - t;
            positions[i] = points[0] * (u * u * u) + points[1] * (3f * u * u * t) + points[2] * (3f * u * t * t) + points[3] * (t * t * t);
        }

        var curve = new GameObject("Curve_" + m_Curves.Count);
        curve.transform.SetParent(transform);
        var line = curve.AddComponent<LineRenderer>();
        line.startColor = startColor;
        line.endColor = endColor;
        line.startWidth = width;
        line.endWidth = width;
        line.positionCount = count;
        line.SetPositions(positions);

        m_Curves.Add(curve);
    }

    public void RemoveCurves()
    {
        foreach (var curve in m_Curves)
        {
            Destroy(curve);
        }

        m_Curves.Clear();
    }
}
