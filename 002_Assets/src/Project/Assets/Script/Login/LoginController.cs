/*
 * Runs the startup login. Start clears the saved STATUS setting, hides the login object and passes
 * afterInit to the manager's B method. When BuildConfig.UseSdkLogin is set, afterInit chooses
 * between two calls: LoginSDK(true), without the view, if a user sequence and a login type are
 * already saved, and LoginSDK() with the view otherwise. LoginGame stores the token, profile and
 * login type as settings and then calls _EnterGame on an IDChecker. Whenever the login view is not
 * shown, the loading bar of a MainLoadingScene on the same object is shown instead.
 */
using UnityEngine;
using System;

public class LoginController : MonoBehaviour {

	public GameObject loginSdkObject;
	
	void Start() {

		MainDataManager.SetSettingWithSave("STATUS", "");
		Util.GameExtensions.SetActiveSafe(loginSdkObject, false);
        MainDataManager.GetFirebaseManager().B( afterInit );
    }

	void Update()
	{
	
	}

	void afterInit ()
	{
		if ( BuildConfig.UseSdkLogin )
		{
			string userSeq = GameCore.PlayerPrefsUtil.GetString("USERSEQ", null, false, true);
            // -1 is the default when no type is stored, and the check below reads it as no earlier
            // login.
            int loginType = GameCore.PlayerPrefsUtil.GetInt("LINE_LOGIN_TYPE", -1, true);

            if (!string.IsNullOrEmpty(userSeq) && loginType != -1)
            {
				// With LEAD_LINE_LOGIN at 1 the saved user sequence is cleared, but the silent
				// login below still runs.
				if (GameCore.PlayerPrefsUtil.GetInt ("LEAD_LINE_LOGIN", 0, true) == 1) {
					GameCore.PlayerPrefsUtil.SetString ("USERSEQ", null, false, true);
				}
				
				loginSdkObject.SetActive (false);	//로그인 버튼은 임시로 없앤다
				LoginSDK (true);	//system off	

			}
			else{
				LoginSDK ();	
				//SDK login call back -> LoginGame() -> Login -> main loading
			}	
		}
	}

	public void LoginSDK () {
		LoginSDK(false);
	}

	/// <summary>
	/// withoutView skips the login view and shows the loading bar in its place. The extra callback
	/// reruns LoginSDK(false), so that route ends with the view shown.
	/// </summary>
	public void LoginSDK (bool withoutView) {

		setLoadingBarVisible (withoutView);

		MainDataManager.GetFirebaseManager().B(loginSdkObject, LoginGame, ()=>
        {
            LoginSDK(false);
        },
		withoutView);
	}

	private void LoginGame() {
		setLoadingBarVisible (true);

		A.BR.ann = MainDataManager.GetFirebaseManager().get_B() + "/s/";

		if( !string.IsNullOrEmpty(MainDataManager.GetFirebaseManager().mVerifyToken) ) {
            MainDataManager.SetSettingWithSave("ACCESS_TOKEN", MainDataManager.GetFirebaseManager().mVerifyToken);
        }
		
		if ( !string.IsNullOrEmpty(MainDataManager.GetFirebaseManager().mProfile) )
		{
            MainDataManager.SetSettingWithSave("PROFILE", MathLib.Base64Decode( MainDataManager.GetFirebaseManager().mProfile , "□") );
		}
        // LOGIN_TYPE is always written. The token and profile are only overwritten when the
        // manager holds a non-empty value.
        MainDataManager.SetSettingWithSave("LOGIN_TYPE", MainDataManager.GetFirebaseManager().mLoginType.ToString());

        // An IDChecker on this object comes first; otherwise the first one found in the scene is
        // used. If there is none, _EnterGame is never called.
        if (gameObject.GetComponent<IDChecker>() == null)
        {
            IDChecker checker = UnityEngine.Object.FindObjectOfType<IDChecker>();
            if(checker != null)
                checker._EnterGame();
        }
        else
        {
            gameObject.GetComponent<IDChecker>()._EnterGame();
        }
	}

	public void setLoginButton(GameObject loginSdkObject) {
		this.loginSdkObject = loginSdkObject;
	}

	public void setLoginButtonVisible(bool show){
		if (!BuildConfig.UseSdkLogin)
		{
			return;
		}
		
		if (loginSdkObject != null)
		{
			loginSdkObject.SetActive(show);
		}
	}

	public void retryLogin(bool withoutDeleteAuth = false){
        // Reconnect info is reset before the UseSdkLogin check, so the reset happens even when SDK
        // login is off.
        MainDataManager.instance.ResetReconnectInfo();

        if (!BuildConfig.UseSdkLogin)
        {
            return;
        }

        if (loginSdkObject != null)
        {
			//로그인 창을 다시 불러와야함
			if(withoutDeleteAuth){
				LoginSDK();
			}else{
				// Unless withoutDeleteAuth is set, LoginSDK is passed to the manager's C method
				// instead of being called directly.
				MainDataManager.GetFirebaseManager().C( LoginSDK );
			}
        }

    }
	
	private void setLoadingBarVisible(bool flag) {
		if (gameObject == null) {
			return;
		}
		MainLoadingScene loadScene = gameObject.GetComponent<MainLoadingScene>();

		if (loadScene != null) 
		{
			if (loadScene.LoadingBar != null) 
			{
				if (loadScene.LoadingBar.gameObject != null) 
				{
					Util.GameExtensions.SetActiveSafe(loadScene.LoadingBar.gameObject, flag);
				}
			}
		}
	}

}
