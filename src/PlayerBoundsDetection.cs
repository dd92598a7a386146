/*
 * Each frame, the player's sprite bounds are compared with the camera's orthographic view, and the
 * reported side becomes the blocked directions on PlayerMovement. A push against the player's
 * current velocity is added on the touching axis. Leaving every edge clears all four blocks. The
 * flags persist between frames and are cleared only through EnableMovement.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(PlayerMovement), typeof(SpriteRenderer), typeof(Rigidbody2D))]
public class PlayerBoundsDetection : MonoBehaviour {

    private PlayerMovement _playerMovement;
    private CameraFollow _cameraFollow;

    private SpriteRenderer _spriteRenderer;
    private Rigidbody2D _rigid;

    [HideInInspector]
    public BoundsReached Side;
    [Range(0.0f, 10.0f)]
    public float OppositeForcePower = 3.0f;

    void Start() {
        _playerMovement = GetComponent<PlayerMovement>();
        _cameraFollow = Camera.main.GetComponent<CameraFollow>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _rigid = GetComponent<Rigidbody2D>();
    }

    void Update() {
        var view = _cameraFollow.GetOrthographicBounds(Camera.main);
        Side = CameraHelper.WhereAreTouching(_spriteRenderer.bounds, view);
        CheckIfInBoundaries();
    }

    void EnableMovement() {
        _playerMovement.DisableBottom = false;
        _playerMovement.DisableTop = false;
        _playerMovement.DisableLeft = false;
        _playerMovement.DisableRight = false;
    }

    void ApplyOppossiteForce(bool xdirection = true) {
        EnableMovement();
        // The force scales with velocity on one axis. With velocity.x 2, OppositeForcePower 3 and
        // MovementSpeed 5, it adds -30 on x. It uses the same ForceMode as player input.
        var oppositeVelocity = -_rigid.velocity;
        var movementSpeed = _playerMovement.MovementSpeed;
        _rigid.AddForce(xdirection ?
            new Vector2((oppositeVelocity.x) * OppositeForcePower * movementSpeed, 0) :
            new Vector2(0, oppositeVelocity.y)* OppositeForcePower * movementSpeed, _playerMovement.ForceMode);
    }

    void CheckIfInBoundaries() {
        // Each case sets its Disable flags only after its push calls, because every push first
        // re-enables all directions. For corners, setting a flag between the two calls would let
        // the second call clear it again.
        switch (Side) {
            case BoundsReached.NOWHERE:
                EnableMovement();
                break;
            case BoundsReached.TOP:
                ApplyOppossiteForce(false);
                _playerMovement.DisableTop = true;
                break;
            case BoundsReached.BOTTOM:
                ApplyOppossiteForce(false);
                _playerMovement.DisableBottom = true;
                break;
            case BoundsReached.LEFT:
                ApplyOppossiteForce();
                _playerMovement.DisableLeft = true;
                break;
            case BoundsReached.RIGHT:
                ApplyOppossiteForce();
                _playerMovement.DisableRight = true;
                break;
            case BoundsReached.LEFTBOTTOM:
                ApplyOppossiteForce();
                ApplyOppossiteForce(false);
                _playerMovement.DisableLeft = true;
                _playerMovement.DisableBottom = true;
                break;
            case BoundsReached.LEFTTOP:
                ApplyOppossiteForce();
                ApplyOppossiteForce(false);
                _playerMovement.DisableLeft = true;
                _playerMovement.DisableTop = true;
                break;
            case BoundsReached.RIGHTBOTTOM:
                ApplyOppossiteForce();
                ApplyOppossiteForce(false);
                _playerMovement.DisableRight = true;
                _playerMovement.DisableBottom = true;
                break;
            case BoundsReached.RIGHTTOP:
                ApplyOppossiteForce();
                ApplyOppossiteForce(false);
                _playerMovement.DisableRight = true;
                _playerMovement.DisableTop = true;
                break;
        }
    }
}
