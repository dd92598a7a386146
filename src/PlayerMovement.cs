/*
 * Each held key pushes the player's Rigidbody2D by MovementSpeed in that key's direction. A
 * direction is skipped while PlayerBoundsDetection has set its Disable flag. Opposite keys held
 * together cancel out.
 */
using UnityEngine;

// move the player using some device

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerMovement : MonoBehaviour {

    public float MovementSpeed;
    public ForceMode2D ForceMode;
    public KeyCode MoveLeft = KeyCode.LeftArrow;
    public KeyCode MoveRight = KeyCode.RightArrow;
    public KeyCode MoveUp = KeyCode.UpArrow;
    public KeyCode MoveDown = KeyCode.DownArrow;

    private Rigidbody2D _rigid;

    /// <summary>
    /// These are set by PlayerBoundsDetection at screen edges and are not reset here.
    /// </summary>
    [HideInInspector]
    public bool DisableLeft;
    [HideInInspector]
    public bool DisableRight;
    [HideInInspector]
    public bool DisableTop;
    [HideInInspector]
    public bool DisableBottom;

    void Start() {
        _rigid = GetComponent<Rigidbody2D>();
    }

    void Update() {
        //check if any key is pressed, move in the move direction
        if (Input.GetKey(MoveLeft) && !DisableLeft) {
            // The Vector3 converts to Vector2, so only x and y matter.
            _rigid.AddForce(new Vector3(-MovementSpeed, 0), ForceMode);
        }
        if (Input.GetKey(MoveRight) && !DisableRight) {
            _rigid.AddForce(new Vector3(MovementSpeed, 0), ForceMode);
        }
        if (Input.GetKey(MoveUp) && !DisableTop) {
            _rigid.AddForce(new Vector3(0, MovementSpeed), ForceMode);
        }
        if (Input.GetKey(MoveDown) && !DisableBottom) {
            _rigid.AddForce(new Vector3(0, -MovementSpeed), ForceMode);
        }
    }

}
