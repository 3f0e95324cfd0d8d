using UnityEngine;


public class IDChecker : MonoBehaviour {
    public UILabel btnLabel1, btnLabel2, btnLabel3;
    public GameObject ServerListLayer, LanguageListLayer;
	[HideInInspector] public string userId;

    private bool isEnterGame = false;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

    public bool getIsEnterGame()
    {
        return isEnterGame;
    }
    
	public void _EnterGame(){
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            var nSERVERID = GD.getSaveData("SERVERID");
            if(nSERVERID == 0) {
                Util.SetActive(LanguageListLayer, true);
                return;
            }
        }      

        isEnterGame = true;

        if (!string.IsNullOrEmpty(userId))
            setServerList();
        else if (!string.IsNullOrEmpty(MainDataManager.GetSetting("ACCESS_TOKEN")))
            setServerList();
        else
        {
            if (btnLabel1 != null)
                btnLabel1.text = G.getGameText("ID를 입력하세요");
            if (btnLabel2 != null)
                btnLabel2.text = G.getGameText("ID를 입력하세요");
            if (btnLabel3 != null)
                btnLabel3.text = G.getGameText("ID를 입력하세요");
        }

	}
    
    public void setLangType(string lang_type){
        GD.serve("LANG_TYPE", lang_type, false);
        FontManager.setFonts();
        GD.serve("SERVERID", -1);

        Util.SetActive(LanguageListLayer, false);
        this._EnterGame();
    }

    private void setServerList()
    {
        setServerId(1);
    }

    public void setServerId(int serverId)
    {
        GD.serve("SERVERID", serverId);
        MainDataManager.instance.NetworkConnect(!MainDataManager.isTokenLogin() ? userId : null);
    }


}
