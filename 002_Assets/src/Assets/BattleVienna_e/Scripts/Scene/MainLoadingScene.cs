/*
 * Drives the startup loading screen. Start hides the SDK login buttons, shows the title sprite and
 * version text, registers this scene with MainDataManager and begins loading. Non-release builds
 * hand off to the additive MainLoadingScene_dev scene, while release builds may show the Line
 * login button. Callers set the step count with setmaxProgress, call setText once per step and
 * UpdateText inside a step, and ChangeScene loads Worldmap as the bar keeps filling.
 */
using UnityEngine;
using System.Collections;

public class MainLoadingScene : MonoBehaviour
{
    public UISlider        LoadingBar;
	public UILabel         textScript;
    public GameObject      sdkLoginBtnsObject;
    public GameObject      login360Object;
    public GameObject      loginLineObject;
    public UISprite        logo;            // 타이틀 텍스쳐 설정을 위한 스프라이트
    public UILabel         versionLabel;    // 버전 정보 표시를 위한 텍스트 라벨
    
	private     int    cur_progress;
    private     int    max_progress;

    void Awake()
    {
        if(MainDataManager.instance == null || (MainDataManager.GetEquipCharManager()) == null)
        {
            return;
        }
        
        MainDataManager.GetEquipCharManager().P();
    }
	
	void Start()
    {
        // 로딩 단계에서는 SDK로그인 Line버튼을 끄고 시작한다. 이후에 활성화 됨.
        sdkLoginBtnsObject.SetActive(false);

        // 타이틀 이미지 설정, 버전 정보 표시 
        if(logo != null){ logo.spriteName = "Title";}
        if(versionLabel != null)
        {
            Util.GameExtensions.SetActiveSafe(versionLabel.gameObject, true);
            // The version text comes from the ProgramVersion asset named "ver" under Resources.
            ProgramVersion pVersion = Resources.Load("ver") as ProgramVersion; 
            versionLabel.text = string.Format("ver. {0}", pVersion.model.B);
        }

		A.YO.alf.B();
		A.MFB.B();
		A.BR.B(true);
		// 로딩 바
		LoadingBar.sliderValue = 0f;
		MainDataManager.instance.SetMainLoadingScene(this);
		StartLoadingProcess();
	}

	/// <summary>
	/// 주 로딩 과정을 실행한다.
	/// </summary>
	private void StartLoadingProcess()
	{
		// Google Play Service Login Controller
		if(gameObject.GetComponent("LoginController") == null)
		{
			gameObject.AddComponent<LoginController>();
		}
		// Always true, so every non-release build loads the dev scene additively and stops here.
		bool useGooglePlayService = true;
		if (useGooglePlayService)
		{
			if (!MainDataManager.IsReleaseBuild())
			{
				Application.LoadLevelAdditiveAsync("MainLoadingScene_dev");
				return;
			}
		}
		if(A.FX.chm)
		{
			gameObject.GetComponent<LoginController>().setLoginButton(loginLineObject);
			loginLineObject.SetActive(true);
			login360Object.SetActive(false);
			sdkLoginBtnsObject.SetActive(true);
		}
	}
	
	private IEnumerator LoadLevel(string Level)
	{
		AsyncOperation ao = Application.LoadLevelAsync(Level);
		
		while (!ao.isDone) {
			LoadingBar.sliderValue = (float)cur_progress/(float)max_progress + ao.progress/max_progress;
			yield return true;
		}
	}
	public void ChangeScene()
	{
		StartCoroutine(LoadLevel("Worldmap"));
	}
	
	public void setText(string msg)
	{
		if(msg != string.Empty) textScript.text = msg;
        LoadingBar.sliderValue = cur_progress > max_progress ? 1f : (float)cur_progress/(float)max_progress;
		cur_progress++;
	}
	
	public void UpdateText(float progress)
	{
		// Fills within the step that setText last started, which is why it uses cur_progress - 1.
		LoadingBar.sliderValue = cur_progress > max_progress ? 1f : (float)(cur_progress - 1)/(float)max_progress + progress/max_progress;
	}

	public void setmaxProgress(int max)
	{
        // Stores one more than requested. With max 3, max_progress is 4. Two setText calls show 0
        // then 1/4 and leave cur_progress at 2, after which UpdateText(0.5) gives 1/4 + 0.5/4 =
        // 0.375.
        max_progress = max + 1;
	}
}
