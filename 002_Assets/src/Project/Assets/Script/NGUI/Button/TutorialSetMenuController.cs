/*
 * Switches the menu to a chosen layer as a tutorial step and then advances the TutorialManager.
 * Start registers nextTutorial, and the first Update calls move once.
 */
using UnityEngine;

public class TutorialSetMenuController : MonoBehaviour {

	public GameObject nextTutorial;
	public Layer move_to;
	public enum Layer {LOBBY,ADVENTURE,BOSS,INFINITE,DAILY,LEAGUE,PVP,TEAM,BOOK,INVENTORY,SHOP,CAMP};
	private bool flag = false;

	void Start () {
		GameObject.Find ("TutorialManager").SendMessage("setNextTutorial",nextTutorial);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!flag){
			flag = true;
			move ();
		}
	}
		
		private void move(){
			MenuController menuCtrl = GameObject.Find ("00_Common").GetComponent<MenuController>();
			
			if (menuCtrl != null) {
				// Only LOBBY does anything here. Every other layer, like a missing MenuController,
				// still falls through to advancing the tutorial.
				switch(this.move_to){
				case Layer.LOBBY:
					menuCtrl.setLobbyLayer();
					break;

				case Layer.ADVENTURE:
					break;
				
				case Layer.BOSS:	break;
				case Layer.INFINITE:	break;
				case Layer.DAILY:		break;
				case Layer.LEAGUE:		break;
				case Layer.PVP:			break;

				case Layer.TEAM:		break;
				case Layer.BOOK:		break;
				case Layer.INVENTORY:	break;
				case Layer.SHOP:		break;
				case Layer.CAMP:		break;
				}
				
			} else {
				
			}
			
			GameObject.Find ("TutorialManager").SendMessage("NextTutorial");
			
		}

}
