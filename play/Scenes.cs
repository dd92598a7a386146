using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code with the values that the inspector would hold.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// What each menu button calls when clicked.
    /// </summary>
    public static readonly Dictionary<string, Action<MainMenuHandler>> Buttons = new Dictionary<string, Action<MainMenuHandler>>
    {
        ["SinglePlayer"] = menu => menu.StartSinglePlayer(),
        ["Coop"] = menu => menu.StartCoop(),
        ["Exit"] = menu => menu.ExitGame(),
    };

    public static void Register()
    {
        // Each level names the scene its LevelChanger loads next: Level1 leads to Coop, and Coop
        // and TestLevel lead back to Menu.
        Host.Register("Loading", Loading);
        Host.Register("Menu", Menu);
        Host.Register("Level1", () => Level("Coop", false, false));
        Host.Register("Coop", () => Level("Menu", true, false));
        Host.Register("TestLevel", () => Level("Menu", false, true));
    }

    static void Loading()
    {
        Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        Make("Loader", 0, 0).AddComponent<LoadSceneController>().FirstScene = "Menu";
        Make("LoadingText", 0, 0).AddComponent<Text>().text = "Loading...";
    }

    static void Menu()
    {
        Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        var menu = Make("Menu", 0, 0).AddComponent<MainMenuHandler>();
        menu.SinglePlayerLoadScene = "Level1";
        menu.MultiplayerLoadScene = "Coop";
        var first = Make("SinglePlayer", 0, 1);
        first.AddComponent<Text>().text = "Single player";
        Make("Coop", 0, 0).AddComponent<Text>().text = "Coop";
        Make("Exit", 0, -1).AddComponent<Text>().text = "Exit";
        var events = Make("EventSystem", 0, 0);
        // The menu opens with SinglePlayer already selected.
        events.AddComponent<EventSystem>().SetSelectedGameObject(first);
        events.AddComponent<MenuRefocusController>();
        Make("Logo", 0, 3).AddComponent<RotateObject>().RotationSpeed = 45;
        var music = Make("Music", 0, 0);
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicPlaylistManager>().musicbg = new[]
        {
            new AudioClip("Morning", 3), new AudioClip("Traffic", 4), new AudioClip("Boxes", 5)
        };
        Make("Sound", 0, 0).AddComponent<SoundGameController>().GlobalGameSoundLevel = 0.5f;
    }

    /// <summary>
    /// The room starts at the origin and goes left: the player pushes it from the right, through
    /// the no-gravity zone and over the car's road, against the wind, to the exit zone.
    /// </summary>
    static void Level(string next, bool coop, bool test)
    {
        var camera = Make("Main Camera", 0, 0, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();
        follow.MaximumOrtographicSize = 8;
        follow.ZoomSpeed = 0.9f;

        var controller = Make("GameController", 0, 0, "GameController");
        controller.AddComponent<LevelChanger>().NextLevelName = next;
        var objective = controller.AddComponent<LevelObjectiveController>();
        objective.DamageObjective = 50;
        objective.RestartDelay = 2;
        if (test)
        {
            controller.AddComponent<TestLevelDataSender>().ReceiverUrl =
                Environment.GetEnvironmentVariable("LEVELTESTS_RECEIVER_URL") ?? "http://127.0.0.1:5080/home/submitdata";
            Application.absoluteURL = Environment.GetEnvironmentVariable("LEVELTESTS_PAGE_URL") ?? "";
        }

        var room = Make("Room", 0, 0, "Room");
        // Mass 2 and drag 2; each piece of furniture is a child, so it moves with the room.
        Body(room, 2, 2);
        Box(room, 4, 3);
        room.AddComponent<SpriteRenderer>().size = new Vector2(4, 3);
        room.AddComponent<RoomDamageHandler>().DamageDelayOnStart = 1;
        Furniture(room, "Sofa", -1.1f, -0.8f, 1.2f, 0.8f, 60);
        Furniture(room, "Lamp", 0, -0.9f, 0.4f, 0.6f, 10).MaxDmgTreshold = 0.5f;
        Furniture(room, "Table", 1, -0.8f, 0.8f, 0.8f, 40);
        // Centred 0.15 below the room, the 3.8 by 2.5 box spans x -1.9 to 1.9 and y -1.4 to 1.1
        // around the room's centre.
        var place = Make("PlaceCheck", 0, -0.15f, parent: room);
        Box(place, 3.8f, 2.5f, true);
        place.AddComponent<FurniturePlaceCheck>();
        // The 1 by 2 trigger spans x 2 to 3, just past the room's right edge at 2, so the player
        // coming from 4.5 enters it before touching the room.
        var push = Make("PushTrigger", 2.5f, -0.5f, parent: room);
        Box(push, 1, 2, true);
        var movement = push.AddComponent<RoomMovement>();
        movement.MovementTrigger = RoomMovement.RoomMovementTrigger.Left;
        movement.RoomMovementSpeed = 20;
        var exit = Make("Exit", -1.8f, -0.8f, "Exit", room);
        Box(exit, 0.4f, 0.4f, true);
        exit.AddComponent<ExitTriggerDetector>();

        Player("Player", 4.5f, 0, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow);
        if (coop)
        {
            Player("Player 2", 4.5f, -1.2f, KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S);
        }

        // Spans x -7 to -4 and y -3 to 1, between the room's start and the road.
        var zone = Make("NoGravityZone", -5.5f, -1);
        Box(zone, 3, 4, true);
        var noGravity = zone.AddComponent<NoGravityZone>();
        noGravity.LinarDrag = 1;
        noGravity.AngularDrag = 0.5f;
        noGravity.GravityScale = 0;

        // The car's road: walls at x -10 and -14, with the car starting at -12 between them.
        foreach (var x in new[] { -10f, -14f })
        {
            var wall = Make("Wall", x, -0.8f, "LevelBlock");
            Box(wall, 0.4f, 1.6f);
            wall.AddComponent<SpriteRenderer>().size = new Vector2(0.4f, 1.6f);
        }
        var car = Make("Car", -12, -0.8f);
        Body(car, 1, 0);
        Box(car, 1, 0.6f);
        car.AddComponent<SpriteRenderer>().size = new Vector2(1, 0.6f);
        car.AddComponent<CarMovement>().MovementSpeed = 3;
        var bumper = Make("Bumper", 0, 0, parent: car);
        // The trigger reaches 0.2 past each end of the 1-wide car, so it meets objects before the
        // car's own box does.
        Box(bumper, 1.4f, 0.4f, true);
        bumper.AddComponent<BumberDetector>();

        // Far to the left and blowing right, against the room's way; only the room's body is
        // listed as affected.
        var wind = Make("Wind", -30, 0).AddComponent<WindController>();
        wind.windDirection = WindController.WindDirection.Right;
        // The curve rises from 1 at 0 to 3 at 5 and falls back to 1 at 10.
        wind.windGraph = new AnimationCurve(new Keyframe(0, 1), new Keyframe(5, 3), new Keyframe(10, 1));
        wind.rigidAffected = new[] { room.GetComponent<Rigidbody2D>() };
        Make("WindRay", 0, 1.2f, parent: wind.gameObject).AddComponent<WindRayEmitter>();
        Make("WindRay", 0, 1.4f, parent: wind.gameObject).AddComponent<WindRayEmitter>();

        Box(Make("ExitZone", -17, -0.5f, "ExitTrigger"), 2, 3, true);

        var title = Make("Title", 0, 3.5f);
        title.AddComponent<TextMesh>().text = "Move the room to the exit";
        title.AddComponent<MeshRenderer>();
        title.AddComponent<TextMeshSortingLayer>().TextSortingLayer = 5;
        Panel<PanelUIIntegrityInfo>("IntegrityPanel");
        Panel<PanelUIObjectiveInfo>("ObjectivePanel");
        Panel<FurnitureHpInfo>("HpList");
        var result = Make("Result", 0, 2);
        result.AddComponent<TextMesh>();
        // The result stays hidden until the level is completed.
        result.AddComponent<MeshRenderer>().enabled = false;
        result.AddComponent<IngameUIResultInfo>().TextSortingLayer = 10;
    }

    static void Panel<T>(string name) where T : Component, new()
    {
        var panel = Make(name, 0, 0);
        // Text goes on before T, so it is already there when T is added.
        panel.AddComponent<Text>();
        panel.AddComponent<T>();
    }

    static FurnitureHealth Furniture(GameObject room, string name, float x, float y, float width, float height, int health)
    {
        var piece = Make(name, x, y, "Furniture", room);
        Body(piece, 1, 2);
        Box(piece, width, height);
        piece.AddComponent<SpriteRenderer>().size = new Vector2(width, height);
        var furniture = piece.AddComponent<FurnitureHealth>();
        furniture.MaxHealth = health;
        var wreckage = Host.Prefab(name + " wreckage");
        wreckage.AddComponent<SpriteRenderer>().size = new Vector2(width, height / 2);
        var broken = piece.AddComponent<BrokenFurniture>();
        broken.Furniture = wreckage;
        // The wreckage is half as tall and moved down a quarter of the height, so its bottom meets
        // the piece's: for the 0.8-high Sofa, it is 0.4 high and centred 0.2 lower, ending 0.4
        // below the Sofa's centre, as the Sofa does.
        broken.SpriteRenderOffset = new Vector3(0, -height / 4);
        return furniture;
    }

    static void Player(string name, float x, float y, KeyCode left, KeyCode right, KeyCode up, KeyCode down)
    {
        var player = Make(name, x, y, "Player");
        Body(player, 1, 3);
        Box(player, 1, 1);
        player.AddComponent<SpriteRenderer>();
        var movement = player.AddComponent<PlayerMovement>();
        movement.MovementSpeed = 10;
        movement.MoveLeft = left;
        movement.MoveRight = right;
        movement.MoveUp = up;
        movement.MoveDown = down;
    }

    /// <summary>
    /// An object at (x, y) from its parent, or from the origin.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            o.transform.parent = parent.transform;
        }
        // (x, y) is added to the parent's world position, so the Exit under the room at the origin
        // lands at (-1.8, -0.8).
        o.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y);
        return o;
    }

    static void Body(GameObject o, float mass, float drag)
    {
        var body = o.AddComponent<Rigidbody2D>();
        body.mass = mass;
        body.drag = drag;
    }

    static void Box(GameObject o, float width, float height, bool trigger = false)
    {
        var box = o.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }
}
