using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CameraTests
{
    static BoundsReached Touching(float x, float y) =>
        CameraHelper.WhereAreTouching(new Bounds(new Vector3(x, y), new Vector3(1, 1)), new Bounds(Vector3.zero, new Vector3(10, 10)));

    [Fact]
    public void AnEdgeWithinATenthTouchesAndACornerComesFirst()
    {
        Assert.Equal(BoundsReached.LEFTBOTTOM, Touching(-4.5f, -4.45f));
        Assert.Equal(BoundsReached.RIGHT, Touching(4.45f, 0));
        Assert.Equal(BoundsReached.NOWHERE, Touching(4.3f, 0));
    }
}
