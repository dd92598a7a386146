using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu controller
/// </summary>
public class MainMenuHandler : MonoBehaviour {

    /// <summary>
    /// First level of game, single player levels
    /// </summary>
    public string SinglePlayerLoadScene;

    /// <summary>
    /// multiplayer level
    /// </summary>
    public string MultiplayerLoadScene;

    /// <summary>
    /// Load single player scene
    /// </summary>
    public void StartSinglePlayer()
    {
		// The name must match a scene in the build settings.
		SceneManager.LoadScene(SinglePlayerLoadScene);
    }

    /// <summary>
    /// Load Coop scene
    /// </summary>
    public void StartCoop()
    {
		SceneManager.LoadScene(MultiplayerLoadScene);
    }

    /// <summary>
    /// Close app
    /// </summary>
    public void ExitGame()
    {
        // Has no effect in the editor.
        Application.Quit();
    }
}
