/*
 * Calls B.B() every frame, handing the per-frame work to the assigned object.
 */
using UnityEngine;

public class UnitAnimationScript : MonoBehaviour {

	internal A.HL B = null;

	void Update () {
		B.B();
	}
}
