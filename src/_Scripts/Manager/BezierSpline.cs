using UnityEngine;

// A road for the walkers: cubic Bezier segments through points (3 per segment plus the first), in the space of the
// walker's parent; t runs from 0 to 1 over the whole spline.
public class BezierSpline : MonoBehaviour
{
    public Vector3[] points;

    public Vector3 GetPoint(float t)
    {
        int i = GetSegment(ref t);
        float u = 1f - t;
        return points[i] * (u * u * u) + points[i + 1] * (3f * u * u * t) + points[i + 2] * (3f * u * t * t) + points[i + 3] * (t * t * t);
    }

    public Vector3 GetDirection(float t)
    {
        int i = GetSegment(ref t);
        float u = 1f - t;
        Vector3 velocity = (points[i + 1] - points[i]) * (3f * u * u) + (points[i + 2] - points[i + 1]) * (6f * u * t) + (points[i + 3] - points[i + 2]) * (3f * t * t);
        return velocity.normalized;
    }

    // First point of t's segment; t becomes the position within it.
    int GetSegment(ref float t)
    {
        int count = (points.Length - 1) / 3;
        if (t >= 1f)
        {
            t = 1f;
            return (count - 1) * 3;
        }
        if (t < 0f)
        {
            t = 0f;
        }

        t *= count;
        int segment = (int)t;
        t -= segment;
        return segment * 3;
    }
}
