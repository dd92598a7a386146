using UnityEngine;

public class PanelUIIntegrityInfo : TopPanelBase {

	// Update is called once per frame
	void Update () {
        // Shows the room total as a truncated percent of starting health.
        InfoText.text = "Furniture integrity: " + Room.GetActualRoomIntegrity() + "%";
	}
}
