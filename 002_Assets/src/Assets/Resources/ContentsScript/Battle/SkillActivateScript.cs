/*
 * Moves this object toward target.I() in the XY plane at speed units per second, keeping z fixed;
 * on arrival it spawns prefabCollision there if one is set, then destroys itself.
 */
using UnityEngine;

public partial class SkillActivateScript : MonoBehaviour {

	public float speed = 0.0f;
	public GameObject prefabCollision = null;
	public float z = 0.0f;
	public A.SL target = null;

	void Update () {
		Vector2 vector2 = target.I ();
		Vector2 vector3 = transform.position;
		// MoveTowards does not overshoot, so the exact zero-distance check below is reached on
		// arrival.
		Vector2 vector4 = Vector2.MoveTowards (vector3, vector2, speed * Time.deltaTime);
		Vector3 new_pos = vector4;
		new_pos.z = z;
		transform.position = new_pos;

		// 100% close to target
		if (Vector2.Distance (vector4, vector2) == 0.0f) {
			if (prefabCollision != null) {
				GameObject obj = GameObject.Instantiate (prefabCollision, transform.position, Quaternion.identity) as GameObject;
			}
			GameObject.Destroy(gameObject);
		}
	}
}
