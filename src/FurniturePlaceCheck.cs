/*
 * A trigger zone tracks which furniture-tagged objects are inside it. Each frame it reports
 * whether that count equals the number of furniture objects found at Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class FurniturePlaceCheck: MonoBehaviour {


    List<GameObject> _furniture;
    int _furnitureSize;
    public bool FurnitureInPlace{get;private set;}

    void Start() {
        _furniture = new List<GameObject>();
        _furnitureSize = GameObject.FindGameObjectsWithTag("Furniture").Length;
    }

    void Update() {
        FurnitureInPlace = (_furniture.Count == _furnitureSize);
    }

    void OnTriggerStay2D(Collider2D coll) {
        // The Contains check keeps each object once, even though Stay fires every physics step.
        if(coll.tag == "Furniture" && !_furniture.Contains(coll.gameObject)) {
            _furniture.Add(coll.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D coll) {
        if(coll.tag == "Furniture" && _furniture.Contains(coll.gameObject)) {
            _furniture.Remove(coll.gameObject);
        }
    }

}
