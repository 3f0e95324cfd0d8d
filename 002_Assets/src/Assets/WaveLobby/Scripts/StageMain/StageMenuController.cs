/*
 * Holds a MenuController reference; enabling it does nothing.
 */
using UnityEngine;

public class StageMenuController : MonoBehaviour {

	public MenuController menuController;

	void OnEnable() {
	}

}
