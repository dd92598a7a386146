using UnityEngine;

/// <summary>
/// Detects if stuff are in the exit trigger
/// </summary>
public class ExitTriggerDetector : MonoBehaviour {

    /// <summary>
    /// If things are in exit
    /// </summary>
    [HideInInspector]
    public bool ReachedExit;


    private void Start()
    {
        // Only ever set to true by a trigger; leaving the exit never clears it.
        ReachedExit = false;
    }

    private void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "ExitTrigger")
        {
            ReachedExit = true;
        }
    }
}
