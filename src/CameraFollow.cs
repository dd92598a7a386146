using UnityEngine;

/// <summary>
/// What camera should follow
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraFollow : MonoBehaviour
{
    private Transform _room;
    private Camera _mainCam;
    private float _defaultCamZPos;
    
    /// <summary>
    /// Players onscreen
    /// </summary>
    private GameObject[] _players;

    /// <summary>
    /// Added offset to cam
    /// </summary>
    public Vector3 CamOffset;

    /// <summary>
    /// Type of camera
    /// </summary>
    public CameraFollowType LevelType = CameraFollowType.Automatic;

    /// <summary>
    /// Max ortographic size, if player 2 is out of range
    /// </summary>
    public float MaximumOrtographicSize = 10;


    /// <summary>
    /// How much units should be added
    /// </summary>
    [Header("Multiplayer Zoom Settings")]
    [Range(0, 0.9f)]
    public float ZoomLevel = 0.15f;

    /// <summary>
    /// Speed of zoom in transition
    /// </summary>
    [Range(0, 0.9f)]
    public float ZoomSpeed = 0.05f;
    
    /// <summary>
    /// Default camera size
    /// </summary>
    float _cameraDefaultSize;

    /// <summary>
    /// Used in zoom calculations
    /// </summary>
    private float _defaultPlayersDistance;

    
    private void Start()
    {
        _mainCam = Camera.main;
        _defaultCamZPos = _mainCam.transform.position.z;
        _cameraDefaultSize = _mainCam.orthographicSize;

        _room = GameObject.FindGameObjectWithTag("Room").transform;
        _players = GameObject.FindGameObjectsWithTag("Player");
        if (HasTwoPlayers())
        {
            var p1 = _players[0];
            var p2 = _players[1];
            // Starting distance is the baseline: zoom grows only with the distance gained beyond
            // it.
            _defaultPlayersDistance = Vector3.Distance(p1.transform.position, p2.transform.position);
        }

        // Snaps without animation so the first frame does not slide in from the scene's camera
        // position.
        ResetCamPosition(false);

    }

    /// <summary>
    /// An update of cam position
    /// </summary>
    /// <param name="animated">Animation while moving</param>
    private void ResetCamPosition(bool animated = true)
    {

        Vector2 newPos = GetCameraPosition();

        //Calculate new pos with offset of camera and z position
        Vector3 relocateTo = new Vector3(newPos.x, newPos.y, _defaultCamZPos);
        relocateTo += CamOffset;

        if (!animated)
        {
            _mainCam.transform.position = relocateTo;
        }
        else
        {
            // Step length is Time.maximumDeltaTime per frame, a fixed cap setting, not the frame's
            // real time.
            _mainCam.transform.position = Vector3.MoveTowards(_mainCam.transform.position, relocateTo, Time.maximumDeltaTime);
        }

    }

    private void Update()
    {
        CameraZoomAdjust();
    }

    /// <summary>
    /// Calculates distance between two players and set camera ortographic to show them
    /// </summary>
    void CameraZoomAdjust()
    {
        //Zoom camera outside of room, because in the room player can still move accidentally out
        if (LevelType == CameraFollowType.PlayerFixed && HasTwoPlayers())
        {
            var p1 = _players[0];
            var p2 = _players[1];
            if (p1.GetComponent<PlayerBoundsDetection>() == null)
            {
                // Components are added lazily so players need no bounds detector in the scene.
                p1.AddComponent<PlayerBoundsDetection>();
            }

            if (p2.GetComponent<PlayerBoundsDetection>() == null)
            {
                p2.AddComponent<PlayerBoundsDetection>();
            }

            var dist = Vector3.Distance(p1.transform.position, p2.transform.position) - _defaultPlayersDistance;
            // Example: default size 5, players 10 units further apart than at start, ZoomLevel
            // 0.15 gives size 6.5.
            var newOrtographicSize = _cameraDefaultSize + dist * ZoomLevel;


            // Zoom changes only while below the maximum, or when the target is smaller than the
            // current size.
            if (_mainCam.orthographicSize < MaximumOrtographicSize || _mainCam.orthographicSize > newOrtographicSize)
            {
                //check if even one player is out of room
                if (p1.GetComponent<PlayerBoundsDetection>().Side != BoundsReached.NOWHERE ||
                   p2.GetComponent<PlayerBoundsDetection>().Side != BoundsReached.NOWHERE)
                {
                    //and if even one user want to enlarge
                    if (newOrtographicSize > _mainCam.orthographicSize)
                    {
                        ZoomCamera(newOrtographicSize);
                    }

                }
                else
                {
                    ZoomCamera(newOrtographicSize);
                }
            }
        }
    }

    /// <summary>
    /// Zooms camera ortographic in or out
    /// </summary>
    void ZoomCamera(float neworthographicSize)
    {
        // Never shrinks below the default size; widening is always allowed.
        if (_mainCam.orthographicSize > _cameraDefaultSize ||
            neworthographicSize > _mainCam.orthographicSize)
        {
            _mainCam.orthographicSize = Mathf.MoveTowards(_mainCam.orthographicSize, neworthographicSize, ZoomSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Checks if there are two players
    /// </summary>
    private bool HasTwoPlayers()
    {
        if (_players == null)
        {
            return false;
        }
        return _players.Length >= 2;
    }

    /// <summary>
    /// Get position of camera, based on its type
    /// </summary>
    private Vector2 GetCameraPosition()
    {
        float posX = 0, posY = 0;
        //Get X and Y coordinates
        if (LevelType == CameraFollowType.Automatic)
            LevelType = HasTwoPlayers() ? CameraFollowType.PlayerFixed : CameraFollowType.RoomFixed;
        switch (LevelType)
        {
            case CameraFollowType.PlayerFixed:
                if (HasTwoPlayers())
                {
                    //Stand in the middle of coordinates
                    posX = (_players[0].transform.position.x + _players[1].transform.position.x) * 0.5f;
                    posY = (_players[0].transform.position.y + _players[1].transform.position.y) * 0.5f;
                    // Offset is cleared so the midpoint between both players stays centred.
                    CamOffset = Vector3.zero;
                }
                else
                {
                    // Assumes at least one tagged Player exists; with none this indexing throws.
                    posX = _players[0].transform.position.x;
                    posY = _players[0].transform.position.y;
                }
                break;
            case CameraFollowType.RoomFixed:
                posX = _room.transform.position.x;
                posY = _room.transform.position.y;
                break;
        }

        return new Vector2(posX, posY);
    }

    private void LateUpdate()
    {
        ResetCamPosition(true);
    }

    public Bounds GetOrthographicBounds(Camera input)
    {
        // Width follows the screen aspect, e.g. size 5 on a 16:9 screen gives a 17.78 by 10 box.
        float screenAspect = (float)Screen.width / Screen.height;
        float cameraHeight = input.orthographicSize * 2f;
        return new Bounds(
            input.transform.position,
            new Vector3(cameraHeight * screenAspect, cameraHeight, 0f));
    }
}
