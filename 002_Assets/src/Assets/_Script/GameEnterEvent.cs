/*
 * Exposes one Inspector-assigned user ID input object; adds no behavior.
 */
using UnityEngine;

public class GameEnterEvent : MonoBehaviour {

	public GameObject userIdInput;

}
