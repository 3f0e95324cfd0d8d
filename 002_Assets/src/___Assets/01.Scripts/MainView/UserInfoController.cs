/*
 * Keeps a header with avatar, nickname, VIP level, account level and experience slider in step
 * with MainDataManager through the CHANGE_USER_INFO and CHANGE_USER_ACCOUNT listeners. On enable
 * it asks the server for user data again when none is cached or when the LEAD_LINE_LOGIN
 * preference is 1. The field ua holds the previous account snapshot, so a higher level on a later
 * update sets is_popup_account_lvup, which check_popup clears. At Start, the level stored under
 * CHECKED_ACC_LV (treated as 1 when absent) is compared with the live level.
 */
using UnityEngine;

public class UserInfoController : MonoBehaviour {
	
	public UITexture userImage;
	public UILabel nicknameLabel;
	public UILabel VipLevelLabel;
	public UILabel AccountLevelLabel;
	public UISlider AccountSlider;

	/// <summary>
	/// The account snapshot from the previous update, compared against each new one to detect a
	/// level rise.
	/// </summary>
	private A.UserAccount ua;
	private A.UserLoginInfo userInfo;

	bool is_popup_account_lvup;

	// Use this for initialization
	void Start () {
		setUserInfo ();

		// Runs before the listener is added, so ua is already set when the first
		// CHANGE_USER_ACCOUNT event compares against it.
		loadUserAcct ();

		MainDataManager.instance.addEventListener (MainDataManager.DataEvent.CHANGE_USER_INFO, gameObject, setUserInfo);
		MainDataManager.instance.addEventListener (MainDataManager.DataEvent.CHANGE_USER_ACCOUNT, gameObject, setUserAccountInfo);

		checkLevelupPopup ();
	}
	
	void OnEnable(){
	
		if (MainDataManager.instance.uInfo == null || PlayerPrefs.GetInt ("LEAD_LINE_LOGIN", 0) == 1) {
			// The flag is cleared before the request, so the next enable refetches only if the
			// flag is set again or no info is cached.
			PlayerPrefs.SetInt ("LEAD_LINE_LOGIN", 0);
			
			MainDataManager.instance.getUserDataFromServer ();
		}

		check_popup ();
	}

	void checkLevelupPopup()
	{
		// GetInt returns 0 for a missing key, so 0 means no level was ever recorded; it is treated
		// as level 1 and stored.
		int acct_lv = PlayerPrefs.GetInt ("CHECKED_ACC_LV");
		
		if (acct_lv == 0) {
			acct_lv = 1;
			PlayerPrefs.SetInt ("CHECKED_ACC_LV", 1);
		}
		
		A.UserAccount userAccountData = MainDataManager.instance.getUser ();
		
		// Any difference counts, higher or lower.
		if(acct_lv != userAccountData.ACCOUNT_LV)
		{
			start_draw();
		}
	}

	void setUserInfo()
	{
		userInfo = MainDataManager.instance.uInfo;

        if (userInfo != null)
        {
            if (userImage != null)
            {
                // On WP8 with mLoginType 1, the placeholder Image/Photo_Empty is shown instead of
                // loading IMG_URL.
                if (PlatformText.WP8 == true)
                {
                    if (MainDataManager.GetFirebaseManager().mLoginType == 1)
                    {
                        userImage.material.mainTexture = Resources.Load("Image/Photo_Empty", typeof(Texture)) as Texture;
                    }
                    else{
                        UIHelper.SetImageFrom(userImage, userInfo.IMG_URL);
                    }
                }
                else
                {
                    UIHelper.SetImageFrom(userImage, userInfo.IMG_URL);
                }
            }

            if (nicknameLabel != null)
            {
                setNickname();
            }
        }
        else if (userImage != null)
        {
            userImage.material.mainTexture = Resources.Load("Image/Photo_Empty", typeof(Texture)) as Texture;
        }
	}

	void setNickname()
	{
       nicknameLabel.text = userInfo.USER_NAME;
	}

	void loadUserAcct() {
		ua = MainDataManager.instance.getUser ();
		setUserAccountInfo ();
	}

	void setUserAccountInfo()
	{
		A.UserAccount userAccountData = MainDataManager.instance.getUser ();

		if (AccountLevelLabel != null) {
			AccountLevelLabel.text = userAccountData.ACCOUNT_LV.ToString ();

			// On the first call ua is null, so no flag is set. A level going from 5 to 6 sets it.
			// The check is only made when AccountLevelLabel is assigned.
			if(ua != null && userAccountData.ACCOUNT_LV > ua.ACCOUNT_LV)
			{
				is_popup_account_lvup = true;
			}
		}

		if (VipLevelLabel != null) {
			VipLevelLabel.text = userAccountData.VIP_LV.ToString ();
		}

		if (AccountSlider != null) {
			AccountSlider.sliderValue = userAccountData.ACCOUNT_EXP_PERC / 100f;
		}

		// Stored after the comparison, so the next event is compared against this snapshot.
		ua = userAccountData;

		if (gameObject.activeInHierarchy) {
			check_popup();
		}
	}
	
	void check_popup()
	{
		if (is_popup_account_lvup) {
			is_popup_account_lvup = false;
		}
	}

	void start_draw()
	{
	}
}
