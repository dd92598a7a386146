using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// No gravity helper manager
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class NoGravityZone : MonoBehaviour {

    /// <summary>
    /// Elements to apply force
    /// </summary>
    public string[] TagsAffected = new[] { "Room", "Furniture" };

    /// <summary>
    /// Linear drag inside the zone
    /// </summary>
    [Header("Forces Inside Zone")]
    [Space(5)]
    public float LinarDrag;

    //Forces inside the zone
    public float AngularDrag;
    /// <summary>
    /// Applied to each tagged body on entry; the body's own values are restored on exit.
    /// </summary>
    public float GravityScale;
    
    /// <summary>
    /// Hold original parameters - ID : NgzParams
    /// </summary>
    Dictionary<int, NgzParams> _history;

    /// <summary>
    /// The history must exist before any trigger fires; a zone that already overlaps a body at load
    /// relies on Start running first.
    /// </summary>
    private void Start()
    {
        //First init
        _history = new Dictionary<int, NgzParams>();
    }

    /// <summary>
    /// Execute on enter in zone
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (TagsAffected.Contains(col.tag))
        {
            // Saving must come before overwriting, or the restored values would be the zone's own.
            SaveParameters(col.gameObject);
            SetParameters(col.gameObject, GravityScale, LinarDrag, AngularDrag);
        }
    }

    /// <summary>
    /// Execute on exit from object
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        if (TagsAffected.Contains(col.tag))
        {
            LoadParameters(col.gameObject);
        }
    }

    /// <summary>
    /// Set parameters in gravity zone
    /// </summary>
    /// <param name="obj">Target game object</param>
    /// <param name="gs">Gravity scale</param>
    /// <param name="ld">Linear drag</param>
    /// <param name="ag">Angular drag</param>
    void SetParameters(GameObject obj, float gs, float ld, float ag)
    {
        Rigidbody2D rb = obj.GetComponent<Rigidbody2D>();
        if (rb == null)
        {
            Debug.Log($"Cannot save parameters of {obj.name} without rigidBody");
            return;
        }

        rb.gravityScale = gs;
        rb.drag = ld;
        rb.angularDrag = ag;
    }

    /// <summary>
    /// Saves ood gravity parameters
    /// </summary>
    /// <param name="obj">Object to save</param>
    void SaveParameters(GameObject obj)
    {
        //Save params to be set back after leaving zone
        var id = obj.GetInstanceID();
        Rigidbody2D rb = obj.GetComponent<Rigidbody2D>();
        if (rb == null)
        {
            Debug.Log($"Cannot save parameters of {obj.name} without rigidBody");
            return;
        }

        NgzParams p = new NgzParams()
        {
            DefaultAngularDrag = rb.angularDrag,
            DefaultLinearDrag = rb.drag,
            DefaultGravityScale = rb.gravityScale
        };
        // Add throws if the same object enters again before leaving, e.g. through a second
        // collider with the same tag.
        _history.Add(id, p);
    }

    /// <summary>
    /// Load saved parametes
    /// </summary>
    private void LoadParameters(GameObject obj)
    {
        var id = obj.GetInstanceID();
        bool exists = _history.ContainsKey(id);

        Rigidbody2D rb = obj.GetComponent<Rigidbody2D>();
        if (rb == null)
        {
            Debug.Log($"Cannot load parameters of {obj.name} without rigidBody");
            return;
        }

        // Objects never saved, such as those inside before the history was cleared, keep the zone
        // values on exit.
        if (exists)
        {
            SetParameters(obj, _history[id].DefaultGravityScale, _history[id].DefaultLinearDrag, _history[id].DefaultAngularDrag);
            _history.Remove(id);
        }

    }
}

/// <summary>
/// Stores values for NgzParams
/// </summary>
public class NgzParams
{
    public float DefaultAngularDrag { get; set; }
    public float DefaultLinearDrag { get; set; }
    public float DefaultGravityScale { get; set; }
}
