using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base class for ui panels,
/// wont crash when awake is reached
/// UI generally uses awake as starting method to init stuff
/// </summary>
public class TopPanelBase : MonoBehaviour {

    protected Text InfoText;
    protected LevelObjectiveController Objective;
    protected RoomDamageHandler Room;
    private void Awake() {
        InfoText = GetComponent<Text>();
        Objective = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelObjectiveController>();
        Room = GameObject.FindGameObjectWithTag("Room").GetComponent<RoomDamageHandler>();

    }

    void Start() {
        // A negative damage objective means no goal, so the panel turns itself off.
        if(Objective.DamageObjective < 0) {
            gameObject.SetActive(false);
        }
    }

}
