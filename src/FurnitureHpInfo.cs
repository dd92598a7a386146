using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows alle furnitures in UI
/// </summary>
public class FurnitureHpInfo : MonoBehaviour {

    /// <summary>
    /// all furnitures in level
    /// </summary>
    private FurnitureHealth[] _furnitures;

    /// <summary>
    /// ui text to show
    /// </summary>
    private Text _hpText;


    private void Start()
    {
        _hpText = GetComponent<Text>();
        GameObject room = GameObject.FindGameObjectWithTag("Room");
        _furnitures = room.GetComponentsInChildren<FurnitureHealth>();
    }

    private void Update()
    {
        // Rebuilt from scratch each frame so it shows current hit points in child order.
        _hpText.text = string.Empty;
        foreach (var furniture in _furnitures)
        {
            _hpText.text += $"{furniture.gameObject.name} hp:{furniture.ActualHp}\n";
        }
    }

}
