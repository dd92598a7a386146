using UnityEngine;

/// <summary>
/// bounds reaching state
/// </summary>
public enum BoundsReached : int {
    NOWHERE,
    LEFT,
    RIGHT,
    TOP,
    BOTTOM,
    LEFTTOP,
    LEFTBOTTOM,
    RIGHTTOP,
    RIGHTBOTTOM

}




/// <summary>
/// car moving direction
/// mainly for car
/// </summary>
public enum CarDirection : int {
    Left = -1,
    Right = 1
}

/// <summary>
/// camera type when following something
/// </summary>
public enum CameraFollowType : int{
    /// <summary>
    /// Automatic is -1, so RoomFixed and PlayerFixed are 0 and 1.
    /// </summary>
    Automatic = -1,
    RoomFixed,
    PlayerFixed
}
