/*
 * Passes a marker string to the league manager, then loads LoadingScene.
 */
using UnityEngine;

public class WorldSceneController : MonoBehaviour {
	
	private void returnToWorld()
	{
		MainDataManager.GetLeagueManager().I("FROM_WORLDMAP_BUDDY");
		MainDataManager.LoadLevel("LoadingScene");
	}
}
