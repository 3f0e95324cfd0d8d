/*
 * Destroys the scene object named World as soon as this wakes.
 */
using UnityEngine;

public class WorldmapDestroyController : MonoBehaviour {

	void Awake()
	{
		Object.Destroy(GameObject.Find("World"));
	}
}
