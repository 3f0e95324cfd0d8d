/*
 * Only carries a public, serialized prefab reference, nextPrefab, and defines no behaviour.
 */
using UnityEngine;

public class AtCollision : MonoBehaviour {
	public GameObject nextPrefab;
}
