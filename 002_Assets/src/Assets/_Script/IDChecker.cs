/*
 * Handles entering the game. _EnterGame saves server 1 and asks MainDataManager to connect, but
 * only when a user ID or a stored access token exists; otherwise it writes a translated prompt
 * into each assigned button label. In the Windows editor, a saved SERVERID of 0 opens the language
 * list instead. setLangType stores the chosen language, reloads fonts and retries the entry.
 */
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
            var nSERVERID = GameCore.PlayerPrefsUtil.GetInt("SERVERID");
            // Zero means no server was saved; setLangType writes -1 so its retry passes this
            // check.
            if(nSERVERID == 0) {
                Util.GameExtensions.SetActiveSafe(LanguageListLayer, true);
                return;
            }
        }      

        // Set before the ID check, so getIsEnterGame returns true even when only the prompt is
        // shown.
        isEnterGame = true;

        if (!string.IsNullOrEmpty(userId))
            setServerList();
        else if (!string.IsNullOrEmpty(MainDataManager.GetSetting("ACCESS_TOKEN")))
            setServerList();
        else
        {
            // Each label is null-checked, so any of the three may be left unassigned.
            if (btnLabel1 != null)
                btnLabel1.text = GameCore.Localizer.Translate("ID를 입력하세요");
            if (btnLabel2 != null)
                btnLabel2.text = GameCore.Localizer.Translate("ID를 입력하세요");
            if (btnLabel3 != null)
                btnLabel3.text = GameCore.Localizer.Translate("ID를 입력하세요");
        }

	}
    
    public void setLangType(string lang_type){
        GameCore.PlayerPrefsUtil.SetString("LANG_TYPE", lang_type, false);
        FontManager.setFonts();
        // -1 is nonzero, so the editor branch in _EnterGame falls through on the retry.
        GameCore.PlayerPrefsUtil.SetInt("SERVERID", -1);

        Util.GameExtensions.SetActiveSafe(LanguageListLayer, false);
        this._EnterGame();
    }

    private void setServerList()
    {
        // Always passes 1, replacing whatever SERVERID held before.
        setServerId(1);
    }

    public void setServerId(int serverId)
    {
        GameCore.PlayerPrefsUtil.SetInt("SERVERID", serverId);
        // With token login the user ID is not sent; null is passed instead.
        MainDataManager.instance.NetworkConnect(!MainDataManager.isTokenLogin() ? userId : null);
    }


}
