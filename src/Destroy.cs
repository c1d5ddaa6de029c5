/*
 * Destroys its own GameObject lifetime seconds after Awake.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
public float lifetime;
 void Awake() {Destroy(gameObject, lifetime);}
}
