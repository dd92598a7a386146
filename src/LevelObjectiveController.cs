using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Controller of level objective
/// </summary>
public class LevelObjectiveController : MonoBehaviour
{
    /// <summary>
    /// Needed fornitute integrity, to give up
    /// </summary>
    [Range(5, 100)]
    public int DamageObjective;


    /// <summary>
    /// Key for restarting level
    /// </summary>
    public KeyCode RestartLevelKeyCode = KeyCode.R;

    /// <summary>
    /// Exit key
    /// </summary>
    public KeyCode ExitApplication = KeyCode.Escape;




    /// <summary>
    /// delay before scene restart
    /// </summary>
    public float RestartDelay;

    /// <summary>
    /// If target is damaged and restarted
    /// </summary>
    [HideInInspector]
    public bool FurnitureDestroyed;

    /// <summary>
    /// If damaging is disabled
    /// </summary>
    public bool damageDisabled;

    /// <summary>
    /// Time since the objective was failed, counted against RestartDelay
    /// </summary>
    private float _elapsedtime;

    /// <summary>
    /// Room object
    /// </summary>
    private GameObject _room;

    /// <summary>
    /// Room damage handler
    /// </summary>
    private RoomDamageHandler _roomDamageHandler;

    /// <summary>
    /// Room renderer
    /// </summary>
    private SpriteRenderer _roomSr;

    /// <summary>
    /// Room box2d collider
    /// </summary>
    private Collider2D _roomCollider;

    /// <summary>
    /// Room rigidbody 2d
    /// </summary>
    private Rigidbody2D _roomRigidbody2D;

    private void Awake()
    {
        // Checked in Awake so the value is in place before any LateUpdate compares integrity.
        if (damageDisabled)
        {
            //Force negative value, so damage condition never occurs
            DamageObjective = -100;
        }
    }
    private void Start()
    {
        _room = GameObject.FindGameObjectWithTag("Room");
        _roomDamageHandler = _room.GetComponent<RoomDamageHandler>();
        _roomSr = _room.GetComponent<SpriteRenderer>();
        _roomCollider = _room.GetComponent<Collider2D>();
        _roomRigidbody2D = _room.GetComponent<Rigidbody2D>();


    }

    private void LateUpdate()
    {
        // Once integrity falls to the objective, this runs every frame, counting the delay until
        // restart.
        if (_roomDamageHandler.GetActualRoomIntegrity() <= DamageObjective)
        {
            PrepareToRestartScene();
        }

        if (Input.GetKeyDown(RestartLevelKeyCode))
        {
            RestartScene();
        }
        if (Input.GetKeyDown(ExitApplication))
        {
            Application.Quit();

        }
    }

    /// <summary>
    /// Remove furniture from game world
    /// </summary>
    private void PrepareToRestartScene()
    {
        FurnitureDestroyed = true;
        // Hiding and disabling the room stands in for its destruction while the delay runs.
        _roomCollider.enabled = false;
        _roomSr.enabled = false;
        _roomRigidbody2D.mass = 0;
        _roomRigidbody2D.gravityScale = 0;
        // Accumulates across frames; reset only by the scene reload.
        _elapsedtime += Time.deltaTime;


        if (_elapsedtime >= RestartDelay)
        {
            RestartScene();
        }

    }

    /// <summary>
    /// Reload scene
    /// </summary>
    private void RestartScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}
