using UnityEngine;

public class WorldInitController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Runs once, when this object first starts.
		MainDataManager.instance.requestFriendPointUpdate ();
	}
}
