/*
 * Sets the guild icon on each enable. A player in a guild sees its emblem, and the new-request
 * marker is hidden. Without a guild, the default emblem shows and the drop manager's Q decides the
 * marker.
 */
using System;
using UnityEngine;

public class GuildIconController : MonoBehaviour 
{
	public UISprite EmblemSprite;    	// 길드 엠블렘
	public GameObject NewIconLayer;		// 새로운 가입요청 아이콘
	
	private DateTime lastCheck;	// 마지막 가입요청 체크시간
	
	
	void OnEnable() 
	{
		A.DNB gi = MainDataManager.GetDropManager().gep();
		if(gi == null || gi.GUILD_SEQ == 0)
		{	
			checkNew();
		}
		else
		{
			if (EmblemSprite != null) 
			{
				EmblemSprite.spriteName = "GuildEmblem_" + gi.EMBLEM;
			}	
			NewIconLayer.SetActive(false);
		}
	}
	
	void Start() 
	{
	}
	
	void Update () 
	{
	}
	
	private void checkNew()
	{
		if (EmblemSprite != null) 
		{
			EmblemSprite.spriteName = "GuildEmblem_00";
		}	
		
		MainDataManager.GetDropManager().Q(delegate(A.VLB ret) {
			// The marker is shown only for a positive INT_VALUE.
			NewIconLayer.SetActive(ret.INT_VALUE > 0);						
		});
	}
}
