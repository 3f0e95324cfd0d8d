using UnityEngine;

public class ResourceSimpleController : MonoBehaviour {

	public GameObject IconLayer;
	
	public ResourceSimpleController(){}

	public void setResourceInfo( REWARD reward )
	{
		this.gameObject.SetActive(true);

		IconLayer.GetComponent<UISprite>().spriteName = reward.get_SPRITE_NAME();
	}

	public void showEssenceInfo()
    {
    }
}
