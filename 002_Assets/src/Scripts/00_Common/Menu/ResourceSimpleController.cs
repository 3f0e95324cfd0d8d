/*
 * Activates this object and shows the sprite named by a RewardInfo's SpriteName; showEssenceInfo
 * does nothing.
 */
using UnityEngine;

public class ResourceSimpleController : MonoBehaviour {

	public GameObject IconLayer;
	
	public ResourceSimpleController(){}

	public void setResourceInfo( A.RewardInfo reward )
	{
		this.gameObject.SetActive(true);

		IconLayer.GetComponent<UISprite>().spriteName = reward.SpriteName;
	}

	public void showEssenceInfo()
    {
    }
}
