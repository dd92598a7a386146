/*
 * Each frame, remembers the event system's selected object and restores the previous frame's
 * selection whenever the current selection becomes null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Ensures always focusing on menu
/// </summary>
public class MenuRefocusController : MonoBehaviour {

    private GameObject currentSelected;

	void Update () {
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            EventSystem.current.SetSelectedGameObject(currentSelected);
        }
        currentSelected = EventSystem.current.currentSelectedGameObject;
    }
}
