using UnityEngine;

public class RepositionController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Asks the grid to lay out on a later update rather than immediately in Start.
		gameObject.GetComponent<UIGrid>().RepositionLater();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
