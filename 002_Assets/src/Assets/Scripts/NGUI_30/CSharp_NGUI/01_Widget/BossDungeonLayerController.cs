using UnityEngine;

public class BossDungeonLayerController : MonoBehaviour 
{
    public BossDungeonStartController bossDungeonStartController;

	public void setInvitedPopup(StageData stage)
	{
        bossDungeonStartController.setInvitedPopup(stage);
	}

    public void closeBossInfo()
    {
        bossDungeonStartController.closeByBtn();
        gameObject.SetActive(false);
    }
}
