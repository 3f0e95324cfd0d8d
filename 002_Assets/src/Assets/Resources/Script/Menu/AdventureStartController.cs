/*
 * Plays this object's default animation and, after 0.1 s, asks the MenuController on 00_Common to
 * set the adventure layer.
 */
using UnityEngine;

public class AdventureStartController : MonoBehaviour {
	
	void StartAdventure() {
		
		// 연출 스타트 
		
		bool animationRes = GetComponent<Animation>().Play();
	}

	void setAdventureLayer()
	{
		Util.GameExtensions.InvokeDelayed ( this, () => {
			GameObject.Find("00_Common").GetComponent<MenuController>().setAdventureLayer();
		}, 0.1f );
	}
}
