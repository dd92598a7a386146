/*
 * Sums ActualHp over every furniture-tagged object. Start keeps that sum as the full-health
 * baseline, and room integrity is the current sum as a percentage of it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Searches for components that takes damage
/// furnitures in room uses this
/// queries for furniture damage
/// </summary>
public class RoomDamageHandler : MonoBehaviour {

    public float DamageDelayOnStart;

    private float _maxFurnitureHp;

    void Start() {
        // This relies on FurnitureHealth.Awake having already set each ActualHp to MaxHealth. For
        // objects loaded with the scene, Unity runs Awake before Start.
        _maxFurnitureHp = GetActualFurnitureHp();
    }

    public FurnitureHealth[] FindFurnitureOnScene() {
        var furnitures = GameObject.FindGameObjectsWithTag("Furniture");
        var list = new List<FurnitureHealth>();
        foreach (var item in furnitures) {
            list.Add(item.GetComponent<FurnitureHealth>());
        }
        return list.ToArray();
    }

    private float GetActualFurnitureHp() {
        float sumHp = 0.0f;
        var furnitures = FindFurnitureOnScene();
        foreach (var item in furnitures) {
            sumHp += item.ActualHp;
        }
        return sumHp;
    }

    public int GetActualRoomIntegrity() {
        // For example, a baseline of 300 and a current sum of 210 give 70.
        return (int)((100.0f / _maxFurnitureHp) * GetActualFurnitureHp());
    }
}
