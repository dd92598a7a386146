using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading screen manager
/// </summary>
public class LoadSceneController : MonoBehaviour {

    /// <summary>
    /// First scene to load name
    /// </summary>
    public string FirstScene;

    private void Start()
    {
        // start a new coroutine wait for seconds from that class
        StartCoroutine(WaitForSecond());

    }

    /// <summary>
    /// wait for a certain time!
    /// </summary>
    IEnumerator WaitForSecond()
    {
        // Keeps the loading screen visible at least 1.5 seconds before loading starts.
        yield return new WaitForSeconds(1.5f);
        //load after delay
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        //Load first scene
        AsyncOperation async = SceneManager.LoadSceneAsync(FirstScene);
        // Only waits; nothing is reported while loading.
        while (!async.isDone)
        {
            yield return null;
        }
    }
}
