using UnityEngine;

/// <summary>
/// Wind ray emitter - a raycast class
/// </summary>
public class WindRayEmitter : MonoBehaviour
{
    /// <summary>
    /// Direction of wind - only left and right
    /// </summary>
    [HideInInspector]
    public Vector3 raycastDirection;

    /// <summary>
    /// Strenght of wind
    /// </summary>
    [HideInInspector]
    public float windStrenght;

    /// <summary>
    /// Rigidbodies which will be affected by wind
    /// </summary>
    [HideInInspector]
    public Rigidbody2D[] rigids;

    /// <summary>
    /// hit result from raycast
    /// </summary>
    private RaycastHit2D hit;

    /// <summary>
    /// Rigidbody2d of main room
    /// </summary>
    private Rigidbody2D roomRigid;

    private void Start()
    {
        //Get room for wind checking

        roomRigid = GameObject.FindGameObjectWithTag("Room").GetComponent<Rigidbody2D>();
    }

    private void Update()  
    {

    }

    private void FixedUpdate()
    {
        // Unlimited range; only the first collider hit counts, so anything in front shields the
        // rest.
        hit = Physics2D.Raycast(transform.position, raycastDirection);
        if (hit.collider != null)
        {
            foreach (var rig in rigids)
            {
                // Matched by tag, so every listed body with the hit object's tag is pushed, not
                // only the one hit.
                if (hit.collider.tag == rig.gameObject.tag)
                {
                    // Force is applied each physics step while the ray hits.
                    rig.AddForce(raycastDirection * windStrenght);
                }
            }
        }
    }

    void OnDrawGizmos()
    {
        // Editor-only ray, 20 units long, for placing emitters.
        Gizmos.DrawRay(transform.position, raycastDirection * 20);
    }
}
