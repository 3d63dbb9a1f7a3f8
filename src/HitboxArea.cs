/*
 * Caches the BaseCharacter found on this object or its ancestors when awakened.
 */
using UnityEngine;

public class HitboxArea : MonoBehaviour {

    [HideInInspector] public BaseCharacter parent;
    
    void Awake() {
        // Stays null if no BaseCharacter exists up the hierarchy.
        this.parent = GetComponentInParent<BaseCharacter>();
    }
}
