/*
 * A trigger on a child of the room pushes the parent's Rigidbody2D while an object tagged Player
 * overlaps it. The push is a continuous force of RoomMovementSpeed along the axis chosen by
 * MovementTrigger.
 */
using UnityEngine;

public class RoomMovement : MonoBehaviour {

    public enum RoomMovementTrigger : int {
        Left = 0,
        Right,
        Top,
        Bot

    }

    public RoomMovementTrigger MovementTrigger;
    public float RoomMovementSpeed;

    private Rigidbody2D _rigid;

    private void Start() {
        // The component needs a parent carrying a Rigidbody2D.
        _rigid = transform.parent.GetComponent<Rigidbody2D>();
    }

    private void Update() {

    }


    /// <summary>
    /// Called every physics step during overlap, so the force keeps adding up while the player
    /// stays inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll) {
        // Each trigger pushes the room the way it is named.
        if(coll.tag == "Player" && MovementTrigger == RoomMovementTrigger.Left) {
            _rigid.AddForce(new Vector2(-RoomMovementSpeed, 0.0f),ForceMode2D.Force);
        }
        else if(coll.tag == "Player" && MovementTrigger == RoomMovementTrigger.Right) {
            _rigid.AddForce(new Vector2(RoomMovementSpeed, 0.0f),ForceMode2D.Force);
        }
        else if(coll.tag == "Player" && MovementTrigger == RoomMovementTrigger.Top) {
            _rigid.AddForce(new Vector2(0.0f, RoomMovementSpeed),ForceMode2D.Force);
        }
        else if(coll.tag == "Player" && MovementTrigger == RoomMovementTrigger.Bot) {
            _rigid.AddForce(new Vector2(0.0f, -RoomMovementSpeed),ForceMode2D.Force);
        }
    }

}
