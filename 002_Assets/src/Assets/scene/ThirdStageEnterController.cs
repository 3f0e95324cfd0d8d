using UnityEngine;

public class ThirdStageEnterController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Advances the tutorial as soon as this object starts, without user input.
		gameObject.SendMessage ("BTN_next");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
