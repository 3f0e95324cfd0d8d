/*
 * Shows a base camp's thumbnail and name, and blanks both when the camp index has no record. It
 * also runs a tutorial hand-off and a popup opener.
 */
using UnityEngine;
using A;

public class NewBaseCampInfoController : MonoBehaviour
{
	public UISprite baseCampThumbSprite;
	public UILabel baseTitleLabel;
	public UILabel descriptionLabel;
	public UILabel summaryLabel;
	
	public void setBaseCampInfo(UserBaseCamp userBaseCamp)
	{
		LMB wbc = MainDataManager.GetBaseCampDataMng().GetBaseCampVO(userBaseCamp.BASE_CAMP_IDX);
		baseCampThumbSprite.spriteName = (wbc!=null)?wbc.THUMB_SPRITE_NAME:string.Empty;
		baseTitleLabel.text = (wbc!=null)?wbc.NAME:string.Empty;
	}
	
	public GameObject TutorialLayer;
	
	private bool check;
	
	private void startTutorial2()
	{
		check=true;
	}
	
	private void Update()
	{
		// Polls every frame after startTutorial2 until both achievement popup layers are hidden,
		// then starts the next tutorial step once. If that step's object is missing, the tutorial
		// layer is hidden and polling continues.
		if(check)
		{
			GameObject bossOpenLayer = RR.B("Popup_AchievementDone/BossOpenLayer");
			GameObject MessageLayer = RR.B("Popup_AchievementDone/MessageLayer");
			
			if(!bossOpenLayer.activeSelf)
			{
				if(!MessageLayer.activeSelf)
				{
					
					GameObject tutoObject = RR.B("90_Tutorial/2/10_ThemeOpenWait");
					if (tutoObject != null)
					{
						check=false;
						tutoObject.GetComponent<WaitSecondThemeController>().startTutorial2();
					}
					else
					{
						TutorialLayer.SetActive(false);
					}
				}
			}
		}
	}
	
	void openBasecampPopup () {
		MenuController menuController = GameObject.Find ("00_Common").GetComponent<MenuController> ();
		// Resets the lobby layers before the base camp popup is shown, and this info panel then
		// hides itself.
		menuController.setLobbyLayerInit ();
		
		RR.B("03_Center_PopUp/Popup_BaseCamp").SetActive(true);
		
		this.gameObject.SetActive(false);
	}
	

}
