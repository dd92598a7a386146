using UnityEngine;

public class PanelUIObjectiveInfo : TopPanelBase {
    // Update is called once per frame
    void Update() {
        // Value is shown as given; a negative objective hides this panel in the base Start.
        InfoText.text = "keep furniture damage above " + Objective.DamageObjective + "%";
    }
}
