/*
 * Relays boss-dungeon requests to its BossDungeonStartController. Closing runs that controller's
 * closeByBtn before this layer hides itself.
 */
using UnityEngine;

public class BossDungeonLayerController : MonoBehaviour 
{
    public BossDungeonStartController bossDungeonStartController;

	public void setInvitedPopup(A.StageInfo stage)
	{
        bossDungeonStartController.setInvitedPopup(stage);
	}

    public void closeBossInfo()
    {
        bossDungeonStartController.closeByBtn();
        gameObject.SetActive(false);
    }
}
