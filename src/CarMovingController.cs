using UnityEngine;
using System.Linq;

/// <summary>
/// Detects of a collision occured enother collider
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class BumberDetector : MonoBehaviour {

    /// <summary>
    /// Parent object - car
    /// </summary>
    private CarMovement _car;

    /// <summary>
    /// Colider to reverse direction
    /// </summary>
    private string[] _coliders;

    private void Start()
    {
        // Must be a direct child of a CarMovement, or _car is null and Start throws.
        _car = transform.parent.GetComponent<CarMovement>();
        _coliders = _car.ColliderTags;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (_coliders != null && _coliders.Contains(coll.tag))
        {
            // Every matching trigger flips direction, so two hits in one contact cancel out.
            _car.SwitchDirection();
        }

    }
}

/// <summary>
/// Object which should be moving
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class CarMovement : MonoBehaviour {

    /// <summary>
    /// Speed of movement
    /// </summary>
    public float MovementSpeed = 10;

    /// <summary>
    /// Start moving direciton - left or right
    /// </summary>
    public CarDirection StartingDirection = CarDirection.Right;

    /// <summary>
    /// Collider tags, which will chanage direction
    /// </summary>
    public string[] ColliderTags = new[] { "LevelBlock" };

    /// <summary>
    /// Right or left if should invert moving
    /// </summary>
    private int _movingdirection;

    /// <summary>
    /// Rigidbody. For safety Unity will set inspectro control to this type.
    /// </summary>
    private Rigidbody2D _rigid;

    private void Start()
    {
        _rigid = GetComponent<Rigidbody2D>();
        // Enum value is used as the sign, so CarDirection must map to 1 and -1.
        _movingdirection = (int) StartingDirection;

        if (ColliderTags.Length <= 0)
        {
            Debug.LogWarning($"No collider specified in {GetType()} script");
        }
    }

    private void Update ()
    {
        // Velocity is overwritten every frame, so collisions and gravity cannot change it for
        // long.
        _rigid.velocity = new Vector3(MovementSpeed * _movingdirection,0);
    }

    /// <summary>
    /// Change to -1 for reverse moving. Chamges cars direction to the right or left
    /// </summary>
    public void SwitchDirection()
    {
        _movingdirection = -_movingdirection;
    }
}
