using UnityEngine;

public class StatusController : MonoBehaviour
{
	public string status = "LOBBY";

	void OnEnable()
	{
		MainDataManager.instance.SetMyViewStatus (status);
		
		if (status == "LOBBY")
		{
			checkLobbyNotice ();
			MainDataManager.GetBattleDataMgr().SetBackScene(string.Empty);
		}

		if( GameObject.Find("World") != null){
			
			if ( MainDataManager.instance.GetLoginUser() !=  null )
			{
				checkVipLv ();
			}
		}
	}

	void Start(){
		MainDataManager.instance.AddAttribute ( UserDataManager.EventType.GET_TITLE_USER, this.gameObject, checkVipLv );
	}

		


	private void checkLobbyNotice()
	{

	}
	
	public void checkVipLv()
	{ 
 
		if(GameObject.Find("World") == null){
			return ;
		}
		
		int titanUserVipLv = MainDataManager.instance.GetLoginUser ().VIP_LV;
		
		if ( CommonManager.getFromPlayerPrefs( "VIPLV", -1, false ) == -1 || titanUserVipLv == 0 )
		{
			CommonManager.setToPlayerPrefs ( "VIPLV", titanUserVipLv, false );
		} else
		{
			int localPrefVipLv = CommonManager.getToPlayerPrefs ( "VIPLV" );
			
			if ( localPrefVipLv != titanUserVipLv )
			{
				MainDataManager.instance.RequestEntry ( UserDataManager.RequestType.VIP_AWARD );
				
				GameObject.Find("00_Common").GetComponent<MainViewController>().vipLevelup(localPrefVipLv, titanUserVipLv);
				
				CommonManager.setToPlayerPrefs ( "VIPLV", titanUserVipLv, false );
			}
		}
	}
}
