/*
 * Switches between three ranking layers: each method activates one layer and deactivates the other
 * two, so exactly one is visible after any call.
 */
using UnityEngine;

public class LeagueContinueVictoryController : MonoBehaviour {
	public GameObject WorldRankingLayer;
	public GameObject MyRankingLayer;
    public GameObject BuddyRankingLayer;

	public void setWorldRanking()
    {
		WorldRankingLayer.SetActive (true);
		MyRankingLayer.SetActive (false);
        BuddyRankingLayer.SetActive(false);
    }
	public void setMyRanking()
    {
		WorldRankingLayer.SetActive (false);
		MyRankingLayer.SetActive (true);
        BuddyRankingLayer.SetActive(false);
    }
    public void setBuddyRanking()
	{
		WorldRankingLayer.SetActive (false);
		MyRankingLayer.SetActive (false);
        BuddyRankingLayer.SetActive (true);
	}
}
