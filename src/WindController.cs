using UnityEngine;

/// <summary>
/// Main controller of wind direction and its settings
/// </summary>
public class WindController : MonoBehaviour {

    public enum WindDirection
    {
        Left,
        Right
    }

    /// <summary>
    /// Wind direction - left, right
    /// </summary>
    public WindDirection windDirection;

    /// <summary>
    /// Graph of wind - x axis represents time, y represent speed of wind
    /// </summary>
    public AnimationCurve windGraph;

    /// <summary>
    /// Objects which gets affected
    /// </summary>
    public Rigidbody2D[] rigidAffected;

    /// <summary>
    /// All rays childen
    /// </summary>
    private WindRayEmitter[] windEmitters;

    private void Start ()
    {
        // Directions and targets are set once here; changing windDirection later has no effect.
        windEmitters = transform.GetComponentsInChildren<WindRayEmitter>();
        switch (windDirection)
        {
            case WindDirection.Left:
                foreach (var ray in windEmitters)
                {
                    ray.raycastDirection = Vector3.left;
                    ray.rigids = rigidAffected;
                }

                break;
            case WindDirection.Right:
                foreach (var ray in windEmitters)
                {
                    ray.raycastDirection = Vector3.right;
                    ray.rigids = rigidAffected;

                }

                break;
        }


    }

    private void Update()  
    {
        foreach (var ray in windEmitters)
        {
            // Uses time since the level loaded, so the curve starts again after a scene reload.
            ray.windStrenght = windGraph.Evaluate(Time.timeSinceLevelLoad);
        }
    }
}
