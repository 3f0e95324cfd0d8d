/*
 * Hands league setup to the info controller, then hides the bottom and top layers.
 */
using UnityEngine;

public class LeagueBattleSceneController : MonoBehaviour
{
	public LeagueBattleInfoController battleInfoController;

	public GameObject BottomLayer;
	public GameObject TopLayer;

	public void setLeagueInfo () {
		battleInfoController.setLeagueInfo();
		BottomLayer.SetActive(false);
		TopLayer.SetActive(false);
	}
}
