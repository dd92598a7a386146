/*
 * Checks camera following and zoom, view-edge blocking of players, the car's turns, the wind and
 * the no-gravity zone, sorting order and gizmo output in Level1 and Coop. Each test builds its
 * scene with Start, holds keys for a number of frames and then reads positions or component
 * fields, sometimes after changing a field to force a case.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Game;

public class WorldTests
{
    static Vector3 At(string name) => Named(name).transform.position;

    [Fact]
    public void TheCameraFollowsTheRoomAloneAndThePlayersInCoop()
    {
        Start("Level1");
        Frames(120, KeyCode.LeftArrow);
        Assert.Equal(CameraFollowType.RoomFixed, Find<CameraFollow>().LevelType);
        Assert.Equal(At("Room").x, Camera.main.transform.position.x, 2);
        Start("Coop");
        Frames(60, KeyCode.UpArrow, KeyCode.S);
        Assert.Equal(CameraFollowType.PlayerFixed, Find<CameraFollow>().LevelType);
        // With both players moving, the camera sits at their mean y, to one decimal, and its size
        // grows past 5.5.
        Assert.Equal((At("Player").y + At("Player 2").y) / 2, Camera.main.transform.position.y, 1);
        Assert.True(Camera.main.orthographicSize > 5.5f);
    }

    [Fact]
    public void TheZoomStaysBetweenTheStartSizeAndTheMaximum()
    {
        Start("Coop");
        Frames(15, KeyCode.DownArrow, KeyCode.W);
        // Fifteen frames in, the size is still the start size of 5.
        Assert.Equal(5, Camera.main.orthographicSize);
        Find<CameraFollow>().MaximumOrtographicSize = 5.3f;
        Frames(120, KeyCode.UpArrow, KeyCode.S);
        // Capped at 5.3, the size ends between 5.25 and 5.32 after 120 frames.
        Assert.InRange(Camera.main.orthographicSize, 5.25f, 5.32f);
    }

    [Fact]
    public void APlayerAtTheEdgeOfTheViewIsHeldThere()
    {
        Start("Coop");
        Frames(240, KeyCode.UpArrow, KeyCode.S);
        var player = Named("Player");
        Assert.Equal(BoundsReached.TOP, player.GetComponent<PlayerBoundsDetection>().Side);
        Assert.True(player.GetComponent<PlayerMovement>().DisableTop);
        var y = At("Player").y;
        Frames(60, KeyCode.UpArrow, KeyCode.S);
        // With the top side reached and DisableTop set, 60 more frames raise the player by at most
        // 0.01.
        Assert.True(At("Player").y <= y + 0.01f);
    }

    [Fact]
    public void TheCarTurnsAtTheWalls()
    {
        Start("Level1");
        Frames(60);
        Assert.True(Named("Car").GetComponent<Rigidbody2D>().velocity.x < 0);
        Frames(120);
        // Moving left after 60 frames, the car is between x -14 and -10 at frame 180.
        Assert.InRange(At("Car").x, -14, -10);
    }

    [Fact]
    public void TheCarTurnsOnlyAtItsListedTags()
    {
        Start("Level1");
        Find<CarMovement>().ColliderTags = new[] { "Room" };
        Frames(60);
        // With only Room listed, the car is still right of x -10 after 60 frames.
        Assert.True(At("Car").x > -10);
    }

    [Fact]
    public void TheWindPushesTheRoomThatItsRayMeetsFirstFromTheStartOfItsCurve()
    {
        Start("Level1");
        Frames(60);
        var x = At("Room").x;
        Assert.True(x > 0.05f);
        Frames(240);
        Frames(1, KeyCode.R);
        Frames(60);
        // After R the wind runs from the start of its curve again, so 60 frames give exactly the
        // same x.
        Assert.Equal(x, At("Room").x);
        Start("Level1");
        // The gizmo ray runs along y 1.2 from x -30, so the exit zone at x -17 is met before the
        // room and the room stays at 0.
        Named("ExitZone").transform.position = new Vector3(-17, 1.3f);
        Frames(60);
        Assert.Equal(0, At("Room").x);
    }

    [Fact]
    public void TheZoneLendsItsValuesAndGivesEachBodyItsOwnBack()
    {
        Start("Level1");
        var room = Named("Room").GetComponent<Rigidbody2D>();
        var sofa = Named("Sofa").GetComponent<Rigidbody2D>();
        sofa.drag = 5;
        Frames(1);
        room.transform.position = new Vector3(-5.5f, 0);
        Frames(1);
        // Inside the zone the room takes gravity 0, drag 1 and angular drag 0.5, while the sofa
        // keeps its drag of 5.
        Assert.Equal((0f, 1f, 0.5f, 1f), (room.gravityScale, room.drag, room.angularDrag, sofa.drag));
        room.transform.position = Vector3.zero;
        Frames(1);
        // Outside, each body gets back its own saved values: the room 1, 2 and 0, the sofa 5.
        Assert.Equal((1f, 2f, 0f, 5f), (room.gravityScale, room.drag, room.angularDrag, sofa.drag));
    }

    [Fact]
    public void TheZoneLeavesABodyThatItNeverSaved()
    {
        Start("Level1");
        var player = Named("Player").GetComponent<Rigidbody2D>();
        player.transform.position = new Vector3(-5.5f, -1);
        Frames(2);
        // The player entered before Player was listed, so the zone never saved it; leaving must
        // log no error and leave its values as they were.
        Find<NoGravityZone>().TagsAffected = new[] { "Player" };
        player.transform.position = new Vector3(4.5f, 0);
        Assert.DoesNotContain("Error", Output(() => Frames(1)));
        Assert.Equal((1f, 3f), (player.gravityScale, player.drag));
    }

    [Fact]
    public void TheTitleTakesItsSortingOrderAtStart()
    {
        Start("Level1");
        Frames(1);
        Assert.Equal(5, Named("Title").GetComponent<MeshRenderer>().sortingOrder);
    }

    [Fact]
    public void GizmosDrawTheWindRaysAndTheTwelveEdgesOfTheView()
    {
        Start("Level1");
        Frames(1);
        var output = Output(() => Play.Run(new[] { "gizmos" }));
        Assert.Contains("ray (-30.00, 1.20, 0.00) -> (-10.00, 1.20, 0.00)\n", output);
        Assert.Equal(2, Regex.Matches(output, "^ray ", RegexOptions.Multiline).Count);
        Assert.Equal(12, Regex.Matches(output, "^line ", RegexOptions.Multiline).Count);
        // 8.89 is 5 × 16 / 9, the half-width of a view of orthographic size 5 at 16:9, drawn at z
        // -10.
        Assert.Contains("line (-8.89, 5.00, -10.00) -> (8.89, 5.00, -10.00)\n", output);
    }
}
