/*
 * Interpolates between two points along a straight line and lifts the y value by an arc 4h·t(1−t),
 * which is 0 at t=0 and t=1 and peaks at h when t=0.5, for both Vector3 and Vector2.
 */
using System;
using UnityEngine;

public class MathParabola
{
    public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
    {
        Func<float, float> f = x => -4 * height * x * x + 4 * height * x;

        var mid = Vector3.Lerp(start, end, t);

        return new Vector3(mid.x, f(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        
    }



    public static Vector2 Parabola(Vector2 start, Vector2 end, float height, float t)
    {
        Func<float, float> f = x => -4 * height * x * x + 4 * height * x;

        var mid = Vector2.Lerp(start, end, t);
        Vector2 value = new Vector2(mid.x, f(t) + Mathf.Lerp(start.y, end.y, t));
        return value;
    }
}
