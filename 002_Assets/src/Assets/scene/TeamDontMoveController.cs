using UnityEngine;

/// <summary>
/// Every message handler here is empty, so enabling or disabling this object runs nothing.
/// </summary>
public class TeamDontMoveController : MonoBehaviour {

	void OnEnable(){

	}

	void OnDisable(){
		
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
