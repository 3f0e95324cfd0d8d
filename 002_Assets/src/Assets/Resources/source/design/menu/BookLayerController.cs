using UnityEngine;
using System.Collections.Generic;

// 도감 화면: 영웅 도감과 아이템 도감 중 하나를 보여 준다 (MenuController.setBookLayer / setItemBookLayerFromEmpty)
public class BookLayerController : MonoBehaviour
{
	public GameObject HeroBookLayer;
	public GameObject ItemBookLayer;

	// 영웅 도감: 직업 계열 (1~5) 마다 영웅 표의 영웅 수와 가져 본 영웅 수
	public void setHeroBookLayer()
	{
		this.showBookLayer(this.HeroBookLayer);
		HeroBookCategoryController[] categories = this.HeroBookLayer.GetComponentsInChildren<HeroBookCategoryController>();
		List<A.KNB> heroList = MainDataManager.GetStageManager().ggb();
		for (int i = 0; i < categories.Length; i++)
		{
			int job = i + 1;
			categories[i].setCategory(job);
			categories[i].setAllCount(heroList.FindAll(hero => hero.JobType == job).Count);
			categories[i].setZero();
			foreach (int heroIdx in MainDataManager.GetBattleManager().gjt().Keys)
			{
				if (MainDataManager.GetStageManager().ghw(heroIdx).JobType == job)
				{
					categories[i].addMine();
				}
			}
		}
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
