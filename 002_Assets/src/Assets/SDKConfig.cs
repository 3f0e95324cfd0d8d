/*
 * Shows the message on/off buttons from the current user info, plus a login button whose
 * visibility depends on FX.chm and the login type. setMessageOnOff requests a change through the
 * equip-char manager's B; on a successful result it stores Y or N and refreshes the buttons.
 */
using UnityEngine;

public class SDKConfig : MonoBehaviour
{
	public GameObject btnPushOn;
	public GameObject btnPushOff;
	public GameObject btnMessageOn;
	public GameObject btnMessageOff;
	public GameObject btnLineLogin;

	private void Start ()
	{
	}

	private void OnEnable ()
	{
		this.updateButtonStatus();
	}

	private void updateButtonStatus ()
	{
		A.UserLoginInfo tPB = MainDataManager.GetEquipCharManager().gmq();
		if (tPB != null)
		{
			Util.GameExtensions.SetActiveSafe(this.btnMessageOn, tPB.IS_LINE_MESSAGE_ON);
			Util.GameExtensions.SetActiveSafe(this.btnMessageOff, tPB.IS_LINE_MESSAGE_ON != true);
		}

		Util.GameExtensions.SetActiveSafe(this.btnLineLogin, A.FX.chm && MainDataManager.GetFirebaseManager().mLoginType == 1);
	}

	public void setMessageOnOff (string on_off)
	{
		// The comparison ignores case, so on, On and ON all mean on, and any other text means off.
		bool is_on = on_off.ToUpper() == "ON";
		A.UserLoginInfo ui = MainDataManager.GetEquipCharManager().gmq();
		if (ui == null)
			return;

		// Skips the request when the stored flag already matches, e.g. ON with Y, or OFF with
		// anything other than Y.
		if (is_on && ui.LINE_MESSAGE_YN == "Y")
			return;
		if (!is_on && ui.LINE_MESSAGE_YN != "Y")
			return;

		MainDataManager.GetEquipCharManager().B(is_on, (A.VLB r) =>
		{
			if (r.RESULT == false)
				return;
			ui.LINE_MESSAGE_YN = is_on ? "Y" : "N";
			this.updateButtonStatus();
		});
	}

	public void LoginWithLine ()
	{
		MainDataManager.GetFirebaseManager().B(null, false);
	}
}
