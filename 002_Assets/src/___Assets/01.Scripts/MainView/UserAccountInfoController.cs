/*
 * Shows the user's account level, name, experience, avatar and VIP progress, redrawing on enable
 * and on each CHANGE_USER_ACCOUNT event from MainDataManager. Two buttons hide this panel and show
 * either the payment popup or the package popup.
 */
using UnityEngine;

public class UserAccountInfoController : MonoBehaviour {

	public GameObject popupPayment;
	public GameObject popupPackage;
	public UITexture userImage;

	public UILabel userAccountLevelLabel;
	public UILabel userNameLabel;
	public UISlider userAccountLevelSlider;
	public UILabel userAccountLevelExpLabel;

	public UILabel userVipLevelLabel;
	public UISlider userVipLevelSlider;
	public UILabel userVipLevelExpLabel;

	public VIPInfoController vipInfoController;

	// Use this for initialization
	void Start () {
		// Registered once in Start, so later account changes redraw the panel, while OnEnable
		// covers each time it is shown.
		MainDataManager.instance.addEventListener (MainDataManager.DataEvent.CHANGE_USER_ACCOUNT, gameObject, get_user_info);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		get_user_info ();
	}

	void get_user_info()
	{
		A.UserAccount userAccountData = MainDataManager.instance.getUser ();
		UserData userData = MainDataManager.getUserData ();

		userAccountLevelLabel.text = userAccountData.ACCOUNT_LV.ToString ();
		userNameLabel.text = userData.USER_NAME;

		// ACCOUNT_EXP_PERC is on a 0–100 scale: 57.8 gives the label "57%" (floored) and a slider
		// value of 0.578.
		userAccountLevelExpLabel.text = System.Math.Floor (userAccountData.ACCOUNT_EXP_PERC) + "%";
		
		userAccountLevelSlider.sliderValue = userAccountData.ACCOUNT_EXP_PERC / 100f;

		if (userImage != null) {
			UIHelper.SetImageFrom(userImage, userData.IMG_URL);
		}

		userVipLevelLabel.text = userAccountData.VIP_LV.ToString ();

		// For VIP_LV 3 this looks up level 4. A null result is treated as the top level: only the
		// points are shown and the bar is full.
		A.GemPriceInfo next_vip_lv_data = MainDataManager.instance.getVipInfoForNextLevel(userAccountData.VIP_LV + 1);

		if(next_vip_lv_data == null)
		{
			userVipLevelExpLabel.text = userAccountData.VIP_POINT + "";
			userVipLevelSlider.sliderValue = 1.0f;
		}
		else
		{
			userVipLevelExpLabel.text = userAccountData.VIP_POINT + "/" + next_vip_lv_data.GEM;
			// Multiplying by 1.0f forces float division, so 150 of 400 gives 0.375 rather than
			// integer 0.
			userVipLevelSlider.sliderValue = userAccountData.VIP_POINT * 1.0f / next_vip_lv_data.GEM;
		}

		vipInfoController.setVipInfo (userAccountData.VIP_LV);
	}

	/// <summary>
	/// The other popup is hidden first so only one of the two is active; nothing happens when
	/// popupPayment is unassigned.
	/// </summary>
	public void show_payment_gem()
	{
		if(popupPayment != null)
		{
			if(popupPackage != null)
			{
				popupPackage.SetActive(false);
			}

			gameObject.SetActive(false);
			popupPayment.SetActive(true);
		}
	}

	public void show_package_gem()
	{
		if (popupPackage != null) 
		{
			if(popupPayment != null)
			{
				popupPayment.SetActive(false);
			}

			gameObject.SetActive(false);
			popupPackage.SetActive(true);
		}
	}
}
