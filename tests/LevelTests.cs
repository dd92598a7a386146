using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
    /// <summary>
    /// World x of the first live object with this name; Named throws when there is none.
    /// </summary>
    static float X(string name) => Named(name).transform.position.x;

    [Fact]
    public void EachCoopPlayerMovesOnItsOwnKeys()
    {
        Start("Coop");
        // Thirty frames with LeftArrow and D held must put Player left of x 4 and Player 2 right
        // of x 5, so each player answers only its own key set.
        Frames(30, KeyCode.LeftArrow, KeyCode.D);
        Assert.True(X("Player") < 4);
        Assert.True(X("Player 2") > 5);
    }

    [Fact]
    public void APlayerInATriggerPushesTheRoomTheWayItIsNamed()
    {
        Start("Level1");
        Frames(120, KeyCode.LeftArrow);
        Assert.True(X("Room") < -1);
        // A fresh scene; switching the trigger to Bot turns the same LeftArrow push into a
        // downward move of the room.
        Start("Level1");
        Named("PushTrigger").GetComponent<RoomMovement>().MovementTrigger = RoomMovement.RoomMovementTrigger.Bot;
        Frames(120, KeyCode.LeftArrow);
        Assert.True(Named("Room").transform.position.y < -0.5f);
    }

    [Fact]
    public void AHitOnAPieceAtItsLastHitPointLeavesWreckage()
    {
        Start("Level1");
        // Seventy frames pass the start delay, during which a hit costs nothing, so the hit below
        // counts.
        Frames(70);
        var lamp = Named("Lamp");
        lamp.GetComponent<FurnitureHealth>().ActualHp = 1;
        // One unit left of the lamp, the car touches it in the next frames and takes its last hit
        // point.
        Named("Car").transform.position = lamp.transform.position + new Vector3(-1, 0);
        Frames(30);
        Assert.Equal(0, lamp.GetComponent<FurnitureHealth>().ActualHp);
        Assert.False(lamp.GetComponent<SpriteRenderer>().enabled);
        Assert.False(lamp.GetComponent<Collider2D>().enabled);
        // The wreckage is an Instantiate copy, hence the (Clone) suffix on its name.
        Assert.NotNull(Named("Lamp wreckage(Clone)").GetComponent<SpriteRenderer>());
    }

    [Fact]
    public void AHitCostsItsSpeedUpToTheCapAtLeastOneAndNothingDuringTheStartDelay()
    {
        Start("Level1");
        var car = Named("Car");
        car.GetComponent<CarMovement>().MovementSpeed = 50;
        car.transform.position = new Vector3(-3, -0.8f);
        // Ten frames in, the hit falls in the start delay and integrity stays at 100.
        Frames(10);
        Assert.Equal(100, Find<RoomDamageHandler>().GetActualRoomIntegrity());
        Frames(60);
        Named("Lamp").GetComponent<FurnitureHealth>().MaxDmgTreshold = 0.05f;
        car.transform.position = new Vector3(-3, -0.8f);
        Frames(10);
        // At speed 50, above each cap, the sofa drops from 60 to 54 and the table from 40 to 36, a
        // tenth each; the lamp's 0.05 of 10 is half a point, raised to the minimum of one, so 10
        // becomes 9.
        Assert.Equal(54, Named("Sofa").GetComponent<FurnitureHealth>().ActualHp);
        Assert.Equal(9, Named("Lamp").GetComponent<FurnitureHealth>().ActualHp);
        Assert.Equal(36, Named("Table").GetComponent<FurnitureHealth>().ActualHp);
    }

    [Fact]
    public void ThePanelsShowIntegrityAndObjective()
    {
        Start("Level1");
        Frames(1);
        Named("Sofa").GetComponent<FurnitureHealth>().ActualHp = 27;
        Frames(1);
        // 70% matches the hit point sum over the starting sum: (27 + 10 + 40) / (60 + 10 + 40) =
        // 77 / 110.
        Assert.Equal("Furniture integrity: 70%", Named("IntegrityPanel").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("keep furniture damage above 50%", Named("ObjectivePanel").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void ANegativeObjectiveHidesBothPanels()
    {
        Start("Level1");
        Find<LevelObjectiveController>().DamageObjective = -1;
        Frames(1);
        // A negative objective takes the panel objects out of play, not merely their text.
        Assert.DoesNotContain(Host.Live(), o => o.name == "IntegrityPanel" || o.name == "ObjectivePanel");
    }

    [Fact]
    public void TheHitPointListNamesEachPiece()
    {
        Start("Level1");
        Frames(1);
        Assert.Equal("Sofa hp:60\nLamp hp:10\nTable hp:40\n", Named("HpList").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void IntegrityAtTheObjectiveHidesTheRoomAndRestartsAfterTheDelay()
    {
        Start("Level1");
        Frames(1);
        var room = Named("Room");
        // With the sofa at 0, integrity is 50 / 110, about 45%, under the 50% objective.
        Named("Sofa").GetComponent<FurnitureHealth>().ActualHp = 0;
        Frames(1);
        Assert.False(room.GetComponent<SpriteRenderer>().enabled);
        // The room is still the same object 118 frames after it was hidden and is replaced within
        // two more, which brackets the restart delay.
        Frames(118);
        Assert.Same(room, Named("Room"));
        Frames(2);
        Assert.NotSame(room, Named("Room"));
        Assert.True(Named("Room").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void RRestartsAndEscapeQuits()
    {
        Start("Level1");
        var room = Named("Room");
        // R reloads the level, so Room is a new object; Escape then sets the host's quit flag.
        Frames(1, KeyCode.R);
        Assert.NotSame(room, Named("Room"));
        Frames(1, KeyCode.Escape);
        Assert.True(Host.Quit);
    }

    [Fact]
    public void TheRoomAtTheExitCompletesTheLevelAndSpaceLoadsTheNext()
    {
        Start("Level1");
        Complete();
        Assert.True(Find<LevelChanger>().IsCompleted);
        // Space after completion loads Coop, the level that follows Level1.
        Frames(1, KeyCode.Space);
        Assert.Equal("Coop", Scene);
    }

    [Fact]
    public void EachConditionCanBeSwitchedOffButDestroyedFurnitureAlwaysBlocks()
    {
        Start("Level1");
        var changer = Find<LevelChanger>();
        Frames(2);
        Assert.False(changer.IsCompleted);
        // At the start the room is not at the exit; turning that check off is enough to complete.
        changer.CheckPlayerReachedExit = false;
        Frames(2);
        Assert.True(changer.IsCompleted);
        // Holding UpArrow moves the player, so the not-moving check fails.
        Frames(2, KeyCode.UpArrow);
        Assert.False(changer.IsCompleted);
        changer.CheckPlayerNotMoving = false;
        Named("Sofa").transform.position = new Vector3(0, 10);
        Frames(2);
        Assert.False(changer.IsCompleted);
        changer.CheckFurnitureInPlace = false;
        Frames(2);
        Assert.True(changer.IsCompleted);
        // With every check off, destroyed furniture still undoes the completion.
        Find<LevelObjectiveController>().FurnitureDestroyed = true;
        Frames(2);
        Assert.False(changer.IsCompleted);
    }

    [Fact]
    public void OnCompletionTheResultListsEachPiece()
    {
        Start("Level1");
        Complete();
        // Set after completion, the lamp's 0 shows as destroyed in the result; each line ends with
        // a space before the newline.
        Named("Lamp").GetComponent<FurnitureHealth>().ActualHp = 0;
        Frames(1);
        var result = Named("Result");
        Assert.True(result.GetComponent<MeshRenderer>().enabled);
        Assert.Matches(@"^Sofa: \d+% \nLamp: destroyed \nTable: \d+% \nPress space to next level$", result.GetComponent<TextMesh>().text);
    }

    static string PlayTestLevel(string page)
    {
        // Port 0 lets the system choose a free port; the listener is stopped so the server can
        // bind that number.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        var number = ((IPEndPoint)port.LocalEndpoint).Port;
        port.Stop();
        new Thread(() => LevelTestsServer.Program.Main(new[] { number.ToString() })) { IsBackground = true }.Start();
        // Gives the background server time to start listening before the level posts to it.
        Thread.Sleep(300);
        Environment.SetEnvironmentVariable("LEVELTESTS_RECEIVER_URL", $"http://127.0.0.1:{number}/home/submitdata");
        // The page URL carries the user and id query values that the posted statistics report.
        Environment.SetEnvironmentVariable("LEVELTESTS_PAGE_URL", page);
        return Output(() =>
        {
            Start("TestLevel");
            Complete();
        });
    }

    [Fact]
    public void ACompletedTestLevelPostsItsStatistics()
    {
        var output = PlayTestLevel("http://localhost/?user=anna&id=7");
        // User and id come from the page query; integrity and time vary between runs, so only
        // their digits are matched.
        Assert.Matches(@"Response from server:\nreceived user_name=anna test_level_id=7 fur_integrity=\d+ time_played=[\d.]+ max_furniture_integrity=50\n", output);
    }

    [Fact]
    public void AMissingUserOrIdTakesItsDefault()
    {
        // Without user the name is Unknown, and without id the id is 0.
        Assert.Contains("\nreceived user_name=Unknown test_level_id=3 ", PlayTestLevel("http://localhost/?id=3"));
        Assert.Contains("\nreceived user_name=anna test_level_id=0 ", PlayTestLevel("http://localhost/?user=anna"));
    }
}
