using UnityEngine;

public class MemoryReleaseController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Util.WaitForFunc ( this, releaseMm, 30.0f );
	}
	
	void releaseMm()
	{
		AsyncOperation operation = Resources.UnloadUnusedAssets ();
			
		Util.WaitForFunc ( this, releaseMm, 30.0f );
	}
}
