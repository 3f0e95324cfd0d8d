/*
 * Fills one friend slot with a nickname and profile image and handles inviting that friend. The
 * invite button is visible only while the friend manager's geo check on LINE_ID is false.
 * sendInviteMessage asks for confirmation before sending through the manager, and
 * cbSendInviteMessage reports the outcome.
 */
using System;
using UnityEngine;
using GameCore;

public class KakaoFriendSlotController : MonoBehaviour {
	
    public UILabel nameLabel;		// friend's nickname label
    public UITexture friendPic;     // friend's profile image
    public GameObject btnInvite;    // invite btn (invite when game is installed and user need to join in the game)
    /// <summary>
    /// Set by setFriend. drawProfileImage and the invite path both read it, so setFriend must run
    /// first.
    /// </summary>
    private A.ANB friendInfo;
       
    /// <summary>
	/// set friend information
    /// </summary>
    public void setFriend(A.ANB fi) 
    {
        friendInfo = fi;

        if (nameLabel != null)
				nameLabel.text = fi.LINE_NICKNAME;
						
        drawProfileImage();

        Util.GameExtensions.SetActiveSafe(btnInvite, !MainDataManager.GetFriendManager().geo(fi.LINE_ID));
    }
		   
    /// <summary>
    /// 이미지 로딩
    /// </summary>
    public void drawProfileImage()
    {	
        if (friendInfo != null) 
		{
            if (friendPic != null) 
			{
                if (friendPic != null && gameObject != null) {
					Util.GameExtensions.LoadTexture(friendPic, friendInfo.IMG_URL);			                					
                }
            }
        }
    }
			
    private void sendInviteMessage()
    {			
		// Returns early when geo already holds for this id, the same test that hides the button.
		if(MainDataManager.GetFriendManager().geo(friendInfo.LINE_ID))
		{
			return;
		}			
		
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
			Localizer.Translate("LINE으로 초대 메시지가 발송됩니다. 초대하시겠습니까?"), 
			delegate() {
				
				// The button is hidden before the request goes out, and cbSendInviteMessage shows
				// it again only on failure.
				Util.GameExtensions.SetActiveSafe(btnInvite, false);										
				MainDataManager.GetFriendManager().B(friendInfo, cbSendInviteMessage);
		} );
    }	
	
	void cbSendInviteMessage(A.VLB r) 
	{						
		MainViewController.forceLoadingEnd();					
		if(r.RESULT)
		{			
			string msg = Localizer.Translate("_USER_NAME_님에게 초대 메시지를 전달했습니다.").Replace("_USER_NAME_", friendInfo.LINE_NICKNAME);
			
			// An INT_VALUE of 1 appends a second translated line about a reward sent by mail.
			if(r.INT_VALUE == 1)
			{
				msg += Localizer.Translate("\n초대 보상이 우편으로 전송되었습니다.");
			}
			
			MainViewController.ToastAlert(msg);
		}
		else
		{
			Util.GameExtensions.SetActiveSafe(btnInvite, true);
			MainViewController.ToastAlert(r.RESULT_MSG);
		}						
	}
}
