/*
 * Paired tab buttons: selecting one gives it a white background and gives its partner a dark red
 * tint, so only one looks active.
 */
using UnityEngine;

public class LeagueTabController : MonoBehaviour
{
	public LeagueTabController otherController;
	public UISprite bgSprite;

	public void selectTab()
	{
		setActive(true);
		otherController.setActive(false);
	}

	public void setActive(bool act)
	{
		if(act){
			GameLog.Print(this.gameObject.name+"  "+act);
			bgSprite.color = new Color(1,1,1,1);
		}else{
			GameLog.Print(this.gameObject.name+"  "+act);
			bgSprite.color = new Color(150/255f,70/255f,70/255f,1);
		}
	}
}
