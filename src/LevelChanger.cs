using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level completation manager
/// </summary>
public class LevelChanger : MonoBehaviour
{

    /// <summary>
    /// Name of next level to load
    /// </summary>
    public string NextLevelName;

    /// <summary>
    /// Key code, to move onto next level
    /// </summary>
    public KeyCode NextLevelKeyCode = KeyCode.Space;

    /// <summary>
    /// Does player need to stop, to complete level
    /// </summary>
    [Header("Level special conditions")]
    public bool CheckPlayerNotMoving = true;
    /// <summary>
    /// Does furniture need to be in place
    /// </summary>
    public bool CheckFurnitureInPlace = true;

    /// <summary>
    /// Does player need to reach end of level
    /// </summary>
    public bool CheckPlayerReachedExit = true;

    /// <summary>
    /// Returns if sure the level is completed or not
    /// </summary>
    public bool IsCompleted { get; private set; }



    #region helper variables

    /// <summary>
    /// Rigidbody of player
    /// </summary>
    private Rigidbody2D _playerRigid;

    /// <summary>
    /// Exit point trigger detector
    /// </summary>
    private ExitTriggerDetector _exitPoint;

    /// <summary>
    /// instance of FurniturePlaceCheck
    /// </summary>
    private FurniturePlaceCheck _furnitureCheck;

    /// <summary>
    /// instance of LevelObjectiveController
    /// </summary>
    private LevelObjectiveController _levelObjective;

    #endregion



    /// <summary>
    /// Load all needed components
    /// </summary>
    private void LoadComponents()
    {
        _playerRigid = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        _exitPoint = GameObject.FindGameObjectWithTag("Exit").GetComponent<ExitTriggerDetector>();
        // Takes the first FurniturePlaceCheck among the room's children.
        _furnitureCheck = GameObject.FindGameObjectWithTag("Room").GetComponentInChildren<FurniturePlaceCheck>();
        _levelObjective = GetComponent<LevelObjectiveController>();
    }

    private void Start()
    {
        LoadComponents();
    }

    private void Update()
    {
        // Evaluated every frame, so completion can flip before the key is pressed.
        CheckIfLevelIsCompleted();
        if (!IsCompleted) return;

        if (Input.GetKeyDown(NextLevelKeyCode))
        {
            SceneManager.LoadScene(NextLevelName);
        }
    }

    public void CheckIfLevelIsCompleted()
    {
        // Each check flag disables its condition; destroyed furniture always blocks completion.
        if (
            (_exitPoint.ReachedExit || !CheckPlayerReachedExit)
            && (_playerRigid.IsSleeping() || !CheckPlayerNotMoving)
            && (!_levelObjective.FurnitureDestroyed)
            && (_furnitureCheck.FurnitureInPlace || !CheckFurnitureInPlace)
            )
        {
            IsCompleted = true;
        }
        else {
            IsCompleted = false;
        }

    }

}
