using UnityEngine;

public class WorldSceneController : MonoBehaviour {
	
	private void returnToWorld()
	{
		MainDataManager.gfj().I("FROM_WORLDMAP_BUDDY");
		MainDataManager.H("LoadingScene");
	}
}
