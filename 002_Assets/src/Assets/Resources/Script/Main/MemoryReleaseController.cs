/*
 * Calls Resources.UnloadUnusedAssets every 30 seconds from Start on; each call schedules the next.
 */
using UnityEngine;

public class MemoryReleaseController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Util.GameExtensions.InvokeDelayed ( this, releaseMm, 30.0f );
	}
	
	void releaseMm()
	{
		AsyncOperation operation = Resources.UnloadUnusedAssets ();
			
		Util.GameExtensions.InvokeDelayed ( this, releaseMm, 30.0f );
	}
}
