/*
 * UI handlers. ChangeScene hides the parent object, records the target scene (WORLDMAP by default)
 * and loads LoadingScene; ReturnToWorld reactivates WorldMap.
 */
using UnityEngine;
using GameCore;

public class SceneChangeEvent : MonoBehaviour
{	
	public GameObject WorldMap;

	#region MonoBehaviour

	#endregion

	public void ChangeScene()
	{
		ChangeScene("WORLDMAP");
	}
	
	public void ChangeScene(string scene)
	{
		gameObject.transform.parent.gameObject.SetActive(false);
		MainDataManager.instance.SetReservedSceneName(scene);
		MainDataManager.LoadLevel("LoadingScene");
	}

	public void ReturnToWorld()
	{
		if (WorldMap != null)
		{
			WorldMap.SetActive(true);
		}
	}
}
