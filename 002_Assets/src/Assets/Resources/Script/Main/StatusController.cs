/*
 * Reports this view's status to MainDataManager on every enable. Where a World object and a user
 * exist, it compares the server VIP level with a locally stored one to announce changes, and it
 * repeats that check on UPDATE_VIP events.
 */
using UnityEngine;
using GameCore;

public class StatusController : MonoBehaviour
{
	public string status = "LOBBY";

	void OnEnable()
	{
		MainDataManager.instance.SetMyViewStatus (status);
		
		if (status == "LOBBY")
		{
			checkLobbyNotice ();
			MainDataManager.instance.setBeforeScene(string.Empty);
		}

		if( GameObject.Find("World") != null){
			
			if ( MainDataManager.instance.getUser() !=  null )
			{
				checkVipLv ();
			}
		}
	}

	void Start(){
		MainDataManager.instance.addEventListener ( MainDataManager.EVENT_TYPE.UPDATE_VIP, this.gameObject, checkVipLv );
	}

		


	private void checkLobbyNotice()
	{

	}
	
	public void checkVipLv()
	{ 
 
		if(GameObject.Find("World") == null){
			return ;
		}
		
		int titanUserVipLv = MainDataManager.instance.getUser ().VIP_LV;
		
		// An unset preference (-1) or level 0 only stores the level; otherwise any difference, up
		// or down, requests the award and shows old to new, e.g. stored 2 and server 3 calls
		// vipLevelup(2, 3).
		if ( PlayerPrefsUtil.GetInt( "VIPLV", -1, false ) == -1 || titanUserVipLv == 0 )
		{
			PlayerPrefsUtil.SetInt ( "VIPLV", titanUserVipLv, false );
		} else
		{
			int localPrefVipLv = PlayerPrefsUtil.GetInt ( "VIPLV" );
			
			if ( localPrefVipLv != titanUserVipLv )
			{
				MainDataManager.instance.RequestEntry ( UserDataManager.RequestType.VIP_AWARD );
				
				GameObject.Find("00_Common").GetComponent<MainViewController>().vipLevelup(localPrefVipLv, titanUserVipLv);
				
				PlayerPrefsUtil.SetInt ( "VIPLV", titanUserVipLv, false );
			}
		}
	}
}
