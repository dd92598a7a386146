/*
 * Keeps one background music player alive across scene loads and plays shuffled clips in sequence.
 * Awake keeps the first instance and destroys later copies. Start shuffles the clips and picks a
 * random index. Update moves to the next clip, wrapping to 0, whenever the AudioSource stops.
 */
using UnityEngine;

/// <summary>
/// BG music controller
/// </summary>
public class MusicPlaylistManager : MonoBehaviour
{
    public AudioClip[] musicbg;
    static int trackIndex;
    private static MusicPlaylistManager instance = null;

    public static MusicPlaylistManager Instance
    {
        get { return instance; }
        set { }
    }

    public AudioSource audioSource { get; private set; }
    
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        this.audioSource = this.GetComponent<AudioSource>();           
        DontDestroyOnLoad(this.gameObject);
    }


    void Start()
    {

        Randomize(musicbg);
        // Update increments before playing, so the first clip heard is at trackIndex + 1, or at 0
        // when the random index is the last one.
        trackIndex = UnityEngine.Random.Range(0, musicbg.Length);
    }


    void Update()
    { 
        if (!audioSource.isPlaying)
        {
          if(trackIndex != musicbg.Length - 1)
          {
              trackIndex++;
              audioSource.clip = musicbg[trackIndex];

              audioSource.Play();
          } else
          {
              trackIndex = 0;
              audioSource.clip = musicbg[trackIndex];

              audioSource.Play();
          }

        }
    }


    /// <summary>
    /// Randomize items in array
    /// </summary>
    /// <typeparam name="T">Object type</typeparam>
    /// <param name="items">array to randomize</param>
    public static void Randomize<T>(T[] items)
    {
        System.Random rand = new System.Random();

        // For each spot in the array, pick
        // a random item to swap into that spot.
        for (int i = 0; i < items.Length - 1; i++)
        {
            // j runs from i to Length - 1 inclusive, so an item may stay in its spot.
            int j = rand.Next(i, items.Length);
            T temp = items[i];
            items[i] = items[j];
            items[j] = temp;
        }
    }
}
