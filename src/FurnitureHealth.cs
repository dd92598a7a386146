/*
 * Turns collisions into capped damage on one piece of furniture and swaps in a broken prefab when
 * health runs out. Awake fills health. Start finds the room's RoomDamageHandler, whose start delay
 * gates damage against the time Update accumulates, and the optional BrokenFurniture.
 */
using System;
using UnityEngine;

/// <summary>
/// uses collisions to set furniture damage
/// furniture is damaged when has been hit by something
/// </summary>

[RequireComponent(typeof(Rigidbody2D),typeof(Collider2D),typeof(SpriteRenderer))]
public class FurnitureHealth : MonoBehaviour {


    [Range(1.0f,200.0f)]
    public int MaxHealth;

    [HideInInspector]
    public int ActualHp;

    private RoomDamageHandler _damageHandler;
    private float _elapsedtime;

    private BrokenFurniture _brokenFurniture;

    [Range(0.05f,0.9f),Tooltip("in percents derived from max furniture health")]
    public float MaxDmgTreshold = 0.1f;

    private void Awake() {
        ActualHp = MaxHealth;
    }

    private void Start() {
        if(!this.tag.Equals("Furniture")) {
            Debug.LogError("Assign tag furniture");
            return;
        }
        _damageHandler = GameObject.FindGameObjectWithTag("Room").GetComponent<RoomDamageHandler>();
        _brokenFurniture = GetComponent<BrokenFurniture>();
    }

    void Update() {
        _elapsedtime += Time.deltaTime;
    }

    private void OnCollisionEnter2D(Collision2D coll) {
        // Damage is the relative speed, truncated and then capped. With MaxHealth 100 and
        // MaxDmgTreshold 0.1 the cap is 10, so a 14.7 hit costs 10 and a 0.9 hit costs 0.
        int hitDmg = (int)coll.relativeVelocity.magnitude;

        int maxDmg = Mathf.RoundToInt(MaxHealth * MaxDmgTreshold);
        maxDmg = Mathf.Max(1, maxDmg);
        if(_elapsedtime < _damageHandler.DamageDelayOnStart)
            return;
        
        ActualHp -= (hitDmg > maxDmg) ? maxDmg : hitDmg;
        if(ActualHp <= 0) {
            ActualHp = 0;
            if(_brokenFurniture == null)
                return;
            // The collider is switched off here, so no further collisions reach this method.
            DisableFurnitureStates();
            Instantiate(_brokenFurniture.Furniture, 
                transform.position + _brokenFurniture.SpriteRenderOffset, transform.rotation);

        }
    }

    public void DisableFurnitureStates() {
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
        GetComponent<Rigidbody2D>().mass = 0.0f;

    }

    public int GetActualFurnitureIntegrity() {
        // For example, MaxHealth 50 and ActualHp 20 give 40.
        return (int)(100.0f / MaxHealth * ActualHp);
    }
}
