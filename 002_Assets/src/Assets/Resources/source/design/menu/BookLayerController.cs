using UnityEngine;

// 도감 화면: 영웅 도감과 아이템 도감 중 하나를 보여 준다 (MenuController.setBookLayer / setItemBookLayerFromEmpty)
public class BookLayerController : MonoBehaviour
{
	public GameObject HeroBookLayer;
	public GameObject ItemBookLayer;

	public void setHeroBookLayer()
	{
		this.showBookLayer(this.HeroBookLayer);
	}

	public void setItemBookLayer()
	{
		this.showBookLayer(this.ItemBookLayer);
	}

	private void showBookLayer(GameObject layer)
	{
		if (this.HeroBookLayer != null)
		{
			this.HeroBookLayer.SetActive(layer == this.HeroBookLayer);
		}
		if (this.ItemBookLayer != null)
		{
			this.ItemBookLayer.SetActive(layer == this.ItemBookLayer);
		}
	}
}
