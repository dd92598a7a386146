/*
 * Static helpers for axis-aligned bounds. WhereAreTouching reports which side or corner of box a
 * lies within 0.1 units of the same side of box b. It compares min with min and max with max, so
 * it detects sides that line up, not overlap. DrawBounds draws a box's edges as debug lines.
 */
using System;
using UnityEngine;

/// <summary>
/// Other functions
/// </summary>
public static class CameraHelper
{
    /// <summary>
    /// Get where two colliders are close to each others
    /// </summary>
    public static BoundsReached WhereAreTouching(Bounds a, Bounds b)
    {
        //Down left
        if (Math.Abs(a.min.x - b.min.x) < 0.1f)
        {
            // Corners are tested before single sides, so a box aligned on both its left and bottom
            // sides returns LEFTBOTTOM rather than LEFT. For example, a.min = (0.05, 3) and b.min
            // = (0, 3) end here.
            if (Math.Abs(a.min.y - b.min.y) < 0.1f)
            {
                return BoundsReached.LEFTBOTTOM;
            }
        }
        //Left up
        if (Math.Abs(a.min.x - b.min.x) < 0.1f)
        {
            if (Math.Abs(a.max.y - b.max.y) < 0.1f)
            {
                return BoundsReached.LEFTTOP;
            }
        }
        //Right bottom
        if (Math.Abs(a.max.x - b.max.x) < 0.1f)
        {
            if (Math.Abs(a.min.y - b.min.y) < 0.1f)
            {
                return BoundsReached.RIGHTBOTTOM;
            }
        }

        //Right top
        if (Math.Abs(a.max.x - b.max.x) < 0.1f)
        {
            if (Math.Abs(a.max.y - b.max.y) < 0.1f)
            {
                return BoundsReached.RIGHTTOP;
            }
        }
        //Left
        if (Math.Abs(a.min.x - b.min.x) < 0.1f)
        {
            // Reached only when no corner matched. Left is tested before right, so a box aligned
            // on both x sides but neither y side reports LEFT.
            return BoundsReached.LEFT;
        }
        //Right 
        if (Math.Abs(a.max.x - b.max.x) < 0.1f)
        {
            return BoundsReached.RIGHT;
        }

        //Bottom
        if (Math.Abs(a.min.y - b.min.y) < 0.1f)
        {
            // Reached only when neither x side is within 0.1, so an x match always takes priority
            // over a y match.
            return BoundsReached.BOTTOM;
        }

        //Up
        if (Math.Abs(a.max.y - b.max.y) < 0.1f)
        {
            return BoundsReached.TOP;
        }


        // Returned when no pair of matching sides is within 0.1, whether the boxes overlap or lie
        // far apart.
        return BoundsReached.NOWHERE;
    }

    /// <summary>
    /// Debug drawbox
    /// </summary>
    /// <param name="bounds"></param>
    /// <param name="color"></param>
    /// <param name="duration"></param>
    public static void DrawBounds(Bounds bounds, Color color, float duration)
    {
        // The twelve lines trace every box edge.
        var min = bounds.min;
        var max = bounds.max;
        // The first four lines run along z and x at min.y to form the bottom face. The next four
        // repeat them at max.y, and the last four join the two faces along y. For flat bounds, the
        // z-direction lines collapse to points.
        Debug.DrawLine(new Vector3(min.x, min.y, min.z), new Vector3(min.x, min.y, max.z), color, duration);
        Debug.DrawLine(new Vector3(max.x, min.y, min.z), new Vector3(max.x, min.y, max.z), color, duration);
        Debug.DrawLine(new Vector3(min.x, min.y, min.z), new Vector3(max.x, min.y, min.z), color, duration);
        Debug.DrawLine(new Vector3(min.x, min.y, max.z), new Vector3(max.x, min.y, max.z), color, duration);
        Debug.DrawLine(new Vector3(min.x, max.y, min.z), new Vector3(min.x, max.y, max.z), color, duration);
        Debug.DrawLine(new Vector3(max.x, max.y, min.z), new Vector3(max.x, max.y, max.z), color, duration);
        Debug.DrawLine(new Vector3(min.x, max.y, min.z), new Vector3(max.x, max.y, min.z), color, duration);
        Debug.DrawLine(new Vector3(min.x, max.y, max.z), new Vector3(max.x, max.y, max.z), color, duration);
        Debug.DrawLine(new Vector3(min.x, min.y, min.z), new Vector3(min.x, max.y, min.z), color, duration);
        Debug.DrawLine(new Vector3(min.x, min.y, max.z), new Vector3(min.x, max.y, max.z), color, duration);
        Debug.DrawLine(new Vector3(max.x, min.y, min.z), new Vector3(max.x, max.y, min.z), color, duration);
        Debug.DrawLine(new Vector3(max.x, min.y, max.z), new Vector3(max.x, max.y, max.z), color, duration);
    }
}
