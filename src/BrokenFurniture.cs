/*
 * Holds the broken replacement prefab and its spawn offset for FurnitureHealth.
 */
using UnityEngine;


[RequireComponent(typeof(FurnitureHealth))]
public class BrokenFurniture : MonoBehaviour {
    public GameObject Furniture;
    public Vector3 SpriteRenderOffset; 
}
