/*
 * Shows a hero's head sprite and frame, and opens the hero's reward info with its rank and job.
 * setHeroInfo loads the hero record with ghw and keeps the job and a rank. It then sets the
 * thumbnail from the ggz unit record and passes the frame sprite and hero to A.SR.C. showHeroInfo
 * and showMonsterInfo send the same HERO RewardInfo.
 */
using UnityEngine;
using REWARD = A.RewardInfo;

public class HeroSimpleController : MonoBehaviour {
	public GameObject HeroHeadLayer;
	public GameObject BossLayer;
	public UISprite FrameSprite;

	private A.KNB hero;
	private int rank;
	private int job_idx;
	
	public HeroSimpleController(){}
	
	public void setHeroInfo(int hero_idx)
	{
		setHeroInfo(hero_idx, 0, 0);
	}

	public void setHeroInfo(int hero_idx, int hero_job, int hero_rank)
	{
		job_idx = hero_job;

		hero = MainDataManager.GetStageManager().ghw(hero_idx);

		// A rank of zero means the record's own RANK is used: setHeroInfo(idx) passes 0 and gets
		// hero.RANK, while a rank of 3 stays 3.
		rank = (hero_rank == 0 ) ? hero.RANK : hero_rank;

		setThumbnail(hero_idx, hero_job);

		A.SR.C(FrameSprite, hero);
	}

	public void setBossLayer(bool is_boss)
	{
		if(BossLayer != null)
		{
			BossLayer.SetActive(is_boss);
		}
	}
	
	public void drawHeroHead(A.KNB hero)
	{

	}
	
	public void clear()
	{
		this.gameObject.SetActive(false);
	}
	

	public void showHeroInfo()
	{
		MainViewController.RewardInfo(new A.RewardInfo(){ REWARD_TYPE = "HERO", REWARD_VALUE = hero.HERO_IDX, REWARD_CNT = rank, JOB_IDX = job_idx });
	}

	public void showMonsterInfo()
	{
		MainViewController.RewardInfo(new A.RewardInfo(){ REWARD_TYPE = "HERO", REWARD_VALUE = hero.HERO_IDX, REWARD_CNT = rank, JOB_IDX = job_idx });
	}
	
	public void setThumbnail(int hero_idx, int hero_job)
	{
		this.gameObject.SetActive(true);

		UnitInfo unitInfo = MainDataManager.GetStageManager().ggz(hero_idx);

		// A positive job overrides JOB_IDX on the unit record that ggz returned; a job of zero
		// leaves it unchanged.
		if (hero_job > 0)
        {
			unitInfo.JOB_IDX = hero_job;
        }

		HeroHeadLayer.GetComponent<UISprite>().spriteName = unitInfo.SPRITE_NAME;		
	}
}
