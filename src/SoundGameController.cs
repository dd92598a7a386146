using UnityEngine;

/// <summary>
/// Sound manager
/// </summary>
public class SoundGameController : MonoBehaviour {

    /// <summary>
    /// Sound level across game
    /// </summary>
    [Range(0, 1f)]
	public float GlobalGameSoundLevel = 0.5f;
	

    private void Start()
    {
		
	}
	
	private void Update ()
    {
        // Reapplied every frame so inspector changes take effect during play.
        AudioListener.volume = GlobalGameSoundLevel;
	}
}
