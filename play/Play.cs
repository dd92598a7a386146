using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts in Loading or the named scene, runs frames from typed commands and
/// prints what a player would see.
/// </summary>
public static class Play
{
    /// <summary>
    /// Registers the scenes, starts in the named one or Loading, then runs one typed command per
    /// line.
    /// </summary>
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Start(args.Length > 0 ? args[0] : "Loading");
        Show();
        string line;
        // Ends when input runs out (ReadLine gives null) or when a frame has made the game quit.
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            // Runs of spaces give no empty words, and a blank line is skipped without printing
            // anything.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (Run(words)) Show();
            else Console.WriteLine("commands: N [Key ...] | click [NAME] | gizmos");
        }
        if (Host.Quit) Console.WriteLine("The game quit.");
    }

    /// <summary>
    /// N [Key ...]: N frames holding the keys. click NAME: the menu button is clicked, click alone
    /// clicks empty space; one frame runs. gizmos: the scene view's drawing.
    /// </summary>
    public static bool Run(string[] words)
    {
        // Every key word must name a KeyCode, matched case-sensitively; one bad word rejects the
        // whole command before any frame runs.
        if (int.TryParse(words[0], out var frames))
        {
            var keys = new KeyCode[words.Length - 1];
            for (int i = 1; i < words.Length; i++)
            {
                if (!Enum.TryParse(words[i], out keys[i - 1])) return false;
            }
            // Stops at the frame that quits, so the rest of the count never runs.
            for (int i = 0; i < frames && !Host.Quit; i++) Host.Frame(keys);
            return true;
        }
        // Without a current EventSystem, click is not a command and the usage line prints.
        if (words[0] == "click" && EventSystem.current != null)
        {
            // Only names in Scenes.Buttons can be clicked; any other name fails the command.
            var button = Host.Live().FirstOrDefault(o => words.Length > 1 && o.name == words[1] && Scenes.Buttons.ContainsKey(o.name));
            if (words.Length > 1 && button == null) return false;
            // With no name given, button is null, which clears the selection.
            EventSystem.current.SetSelectedGameObject(button);
            if (button != null)
            {
                Scenes.Buttons[button.name](Host.Live().Select(o => o.GetComponent<MainMenuHandler>()).First(m => m != null));
            }
            Host.Frame();
            return true;
        }
        if (words[0] == "gizmos")
        {
            Host.Broadcast("OnDrawGizmos");
            var follow = Camera.main?.GetComponent<CameraFollow>();
            if (follow != null) CameraHelper.DrawBounds(follow.GetOrthographicBounds(Camera.main), new Color(0, 1, 0), 0);
            return true;
        }
        return false;
    }

    static void Show()
    {
        var camera = Camera.main;
        // The Vector2 cast drops z, so the camera's depth is not printed.
        Console.WriteLine($"frame {Host.FrameCount}  scene {SceneManager.GetActiveScene().name}" +
            (camera == null ? "" : $"  camera {(Vector2)camera.transform.position} size {camera.orthographicSize:F2}"));
        foreach (var o in Host.Live())
        {
            var sprite = o.GetComponent<SpriteRenderer>();
            if (sprite != null || o.GetComponent<Rigidbody2D>() != null)
            {
                Console.WriteLine($"  {o.name} {(Vector2)o.transform.position}" + (sprite != null && !sprite.enabled ? " hidden" : ""));
            }
            if (o.GetComponent<RotateObject>() != null)
            {
                Console.WriteLine($"  {o.name} angle {o.transform.rotation.eulerAngles.z:F1}");
            }
            var text = o.GetComponent<Text>();
            if (text != null) Console.WriteLine($"  {o.name}: {text.text.TrimEnd().Replace("\n", "\n    ")}");
            var mesh = o.GetComponent<TextMesh>();
            // Hidden text meshes, such as the result before completion, are left out.
            if (mesh != null && o.GetComponent<MeshRenderer>().enabled)
            {
                Console.WriteLine($"  {o.name} [{o.GetComponent<MeshRenderer>().sortingOrder}]: {mesh.text.TrimEnd().Replace("\n", "\n    ")}");
            }
        }
        if (EventSystem.current != null)
        {
            var selected = EventSystem.current.currentSelectedGameObject;
            Console.WriteLine($"  selected {(selected == null ? "none" : selected.name)}");
        }
        var music = MusicPlaylistManager.Instance;
        var clip = music != null && music.audioSource.isPlaying ? music.audioSource.clip.name : "none";
        Console.WriteLine($"  music {clip}  volume {AudioListener.volume:F2}");
    }
}
