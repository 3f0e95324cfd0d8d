using UnityEngine;

public class BossMenuController : MonoBehaviour
{
	public GameObject BossInfoPopupLayer;
	public GameObject badgeMarketLayer;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void checkLayer()
	{

	}

	private void showBossInfo()
	{
		BossInfoPopupLayer.SetActive(true);
	}

	public void goBadgeMarket()
	{
		// Unassigned badge layer is skipped. showBossInfo has no such check.
		if(this.badgeMarketLayer != null)
		{
			this.badgeMarketLayer.SetActive(true);
		}
	}
}
