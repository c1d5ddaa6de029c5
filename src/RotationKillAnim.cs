using UnityEngine;

/// <summary>
/// Left disabled on the prefab; EnemyCollisionScript enables it when the enemy dies, and from then
/// on it spins its object about z.
/// </summary>
public class RotationKillAnim : MonoBehaviour {

	// Degrees per second.
	public float rotationSpeed = 360f;

	void Update () {
		transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
	}
}
