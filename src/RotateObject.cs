using UnityEngine;

/// <summary>
/// For the spinning logo
/// </summary>
public class RotateObject : MonoBehaviour
{

    /// <summary>
    /// How fast should be rotating
    /// </summary>
    public float RotationSpeed;
    private void Start()
    {

    }

    private void Update()
    {
        // Scaled by frame time so the spin is RotationSpeed degrees per second regardless of frame
        // rate.
        transform.Rotate(0, 0, RotationSpeed * Time.deltaTime);
    }
}
