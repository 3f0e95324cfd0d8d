/*
 * Developer login screen, loaded additively by MainLoadingScene in non-release builds. On enable
 * it stores itself in the static instance, hides every UIButtonOffset except GoWorld and
 * Button_Dev3, then shows the Pub and Dev2 buttons again. Start binds to the scene's IDChecker,
 * gives it the three button labels and prefills the user ID from saved prefs. Each EnterGame
 * handler copies the typed ID into the IDChecker, points A.BR.ann and A.BR.anp at one server and
 * calls _EnterGame, so Start must have found the IDChecker first. LocKr and LocJa switch
 * localization and the two shared UI fonts.
 */
using UnityEngine;
using GameCore;

public class MainLoadingScene_dev : MonoBehaviour
{
    public UIFont UIBFont;
    public UIFont UIMFont;

    public Font   jaBFont;
    public Font   jaMFont;

    public Font   krBFont;
    public Font   krMFont;

#region Public Variables
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is null while this object is inactive.
    /// </summary>
    public static MainLoadingScene_dev instance;
	public GameObject       button_Dev;
	public GameObject       button_Pub;
    public GameObject       button_Dev2;
    public UIInput          userIdInput;
    public UILabel          buttonDevLabel;
    public UILabel          buttonAlphaLabel;
    public UILabel          buttonDev2Label;
	public string			socketHost;
	public string			socketHost_Dev;
	public string			socketHost_Dev2;
	public string			socketHost_Dev3;
	public string			socketHost_CCBT1;
	public string			socketHost_GDev_Polar;
#endregion

#region Private Variables
    private IDChecker    _idChecker;

#endregion

#region OnEvent
    void OnEnable()
    {
        instance = this;

        // FindObjectsOfTypeAll also returns inactive objects, so buttons that are currently hidden
        // are matched by name too.
        foreach (UIButtonOffset uiOffset in Resources.FindObjectsOfTypeAll(typeof(UIButtonOffset)))
        {
            if (uiOffset.name == "GoWorld" || uiOffset.name == "Button_Dev3")
                continue;
            uiOffset.gameObject.SetActive(false);
        }
        // Turned on after the loop, so these two stay visible even if the loop hid them.
        button_Pub.SetActive(true);
        button_Dev2.SetActive(true);
    }

    void OnDisable()
    {
        instance = null;
    }
#endregion

    void Awake()
    {
    	// Same guard as MainLoadingScene.Awake: returns early unless MainDataManager and its equip
    	// character manager exist.
    	if(MainDataManager.instance == null || (MainDataManager.GetEquipCharManager()) == null)
        {
    		return;
    	}

    	MainDataManager.GetEquipCharManager().P();
    }

    void Start()
    {
        _idChecker = FindObjectOfType(typeof(IDChecker)) as IDChecker;
        // Every EnterGame handler needs the IDChecker, so without one the regular MainLoadingScene
        // is loaded instead.
        if(_idChecker == null) { Application.LoadLevel("MainLoadingScene"); return; }
        _idChecker.btnLabel1 = buttonDevLabel;
        _idChecker.btnLabel2 = buttonAlphaLabel;
        _idChecker.btnLabel3 = buttonDev2Label;
        // Prefills the input with the stored USER_ID value.
        userIdInput.text = GameCore.PlayerPrefsUtil.GetString("USER_ID", null, true, false);
    }

    public void EnterGamePub()
    {
		_idChecker.userId = userIdInput.text;
		A.BR.ann = socketHost;
    	// anp is the same host with each "/s" replaced by "/sqnd/". The other configured-host
    	// handlers derive it the same way, while the fixed-address handlers set both values
    	// directly.
    	A.BR.anp = socketHost.Replace("/s","/sqnd/");
		_idChecker._EnterGame();
	}

	public void EnterGameDev()
	{
		_idChecker.userId = userIdInput.text;
		string address = string.Empty;

		// 기본 주소(없으면 DEV)
		if(string.IsNullOrEmpty(address)){address = socketHost_Dev;}
		A.BR.ann = address;
		A.BR.anp = address.Replace("/s","/sqnd/");

		_idChecker._EnterGame();
	}
    public void EnterGameDev2()
    {
        _idChecker.userId = userIdInput.text;
		string address = string.Empty;

		// 기본 주소(없으면 DEV)
		if(string.IsNullOrEmpty(address)){address = socketHost_Dev2;}
		A.BR.ann = address;
		A.BR.anp = address.Replace("/s","/sqnd/");
        _idChecker._EnterGame();
    }
	public void EnterGameDev3()
	{
		_idChecker.userId = userIdInput.text;
		string address = string.Empty;

		// 기본 주소(없으면 DEV)
		if(string.IsNullOrEmpty(address)){address = socketHost_Dev3;}
		A.BR.ann = address;
		A.BR.anp = address.Replace("/s","/sqnd/");
		_idChecker._EnterGame();
	}

	public void EnterGameCCBT1()
	{
		_idChecker.userId = userIdInput.text;
		string address = string.Empty;

		// 기본 주소(없으면 DEV)
		if(string.IsNullOrEmpty(address)){address = socketHost_CCBT1;}
		A.BR.ann = address;
		A.BR.anp = address.Replace("/s","/sqnd/");
		_idChecker._EnterGame();
	}

	public void EnterGameDenier()
	{
		_idChecker.userId = userIdInput.text;
		NGUIDebug.Log("UserId = " + _idChecker.userId);
		A.BR.ann = "http://192.168.0.58:10005/s/";
		A.BR.anp = "http://192.168.0.58:10005/sqnd/";
		_idChecker._EnterGame();
	}
	public void EnterGameDev2003()
	{
		_idChecker.userId = userIdInput.text;
		NGUIDebug.Log("UserId = " + _idChecker.userId);
		A.BR.ann = "http://localhost:7001/";
		A.BR.anp = "http://localhost:7000/sqnd/";
		_idChecker._EnterGame();
	}

	public void EnterGameBravodex()
	{
		_idChecker.userId = userIdInput.text;
		NGUIDebug.Log("UserId = " + _idChecker.userId);
		A.BR.ann = "http://192.168.0.35:7001/";
		A.BR.anp = "http://192.168.0.35:7000/sqnd/";
		_idChecker._EnterGame();
	}

	public void EnterGameTellerio()
	{
		_idChecker.userId = userIdInput.text;
		NGUIDebug.Log("UserId = " + _idChecker.userId);
		A.BR.ann = "http://192.168.0.7:10005/s/";
		A.BR.anp = "http://192.168.0.7:10005/sqnd/";
		_idChecker._EnterGame();
	}

	public void EnterGameIxvonor()
	{
		_idChecker.userId = userIdInput.text;
		NGUIDebug.Log("UserId = " + _idChecker.userId);
		A.BR.ann = "http://192.168.0.15:10005/s/";
		A.BR.anp = "http://192.168.0.15:10005/sqnd/";
		_idChecker._EnterGame();
	}
	public void EnterGamePolar()
	{
		_idChecker.userId = userIdInput.text;
		NGUIDebug.Log("UserId = " + _idChecker.userId);
		A.BR.ann = "http://192.168.0.6:7001/";
		A.BR.anp = "http://192.168.0.6:7000/sqnd/";
		_idChecker._EnterGame();
	}

	public void LocKr()
	{
		// Localizer is reinitialized before the fonts swap, and FontTextureChanged then notifies
		// UIPanel of the new font textures.
		Localizer.Initialize();
        UIBFont.dynamicFont = krBFont;
        UIMFont.dynamicFont = krMFont;
		UIPanel.FontTextureChanged();
	}

	public void LocJa()
	{
		// Same sequence as LocKr, using the Japanese fonts.
		Localizer.Initialize();
        UIBFont.dynamicFont = jaBFont;
        UIMFont.dynamicFont = jaMFont;
		UIPanel.FontTextureChanged();
	}

}
