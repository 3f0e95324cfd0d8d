/*
 * Fills one party slot. A null user_seq shows the blank layer. Otherwise the wait layer and the
 * slot itself are shown, and the user's image and name are filled in by a callback keyed by the
 * numeric sequence.
 */
using System;
using UnityEngine;

public class PartyUserController : MonoBehaviour
{
	public GameObject BlankSlotLayer;

	public GameObject WaitSlotLayer;

	public UILabel UserNameLabel;

	public UITexture ImageTexture;

	private string user_seq = string.Empty;

	public void setUser(string user_seq)
	{
		this.user_seq = user_seq;
		if (user_seq == null)
		{
			WaitSlotLayer.SetActive(false);
			BlankSlotLayer.SetActive(true);
			return;
		}
		WaitSlotLayer.SetActive(true);
		BlankSlotLayer.SetActive(false);
		base.gameObject.SetActive(true);
		GameLog.Print("user_seq : " + user_seq);
		// Convert.ToInt64 throws a FormatException when user_seq is not numeric.
		MainDataManager.GetEquipCharManager().B(Convert.ToInt64(user_seq), _setUserInfo);
	}

	public string getUser()
	{
		return user_seq;
	}

	private void _setUserInfo(A.UserLoginInfo userInfo)
	{
		UIHelper.SetImageFrom(ImageTexture, userInfo.IMG_URL);
		UserNameLabel.text = userInfo.USER_NAME;
	}
}
