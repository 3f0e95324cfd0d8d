/*
 * Loads the challenged player's image URL into userImage once, at Start. The image is set only
 * when a scene object named "UserInfoDataManager" exists.
 */
using UnityEngine;
using A;

public class AttackUserController : MonoBehaviour
{
    //挑战角色形象控制组件
    public UITexture userImage;
	MEB userDataMgr;

    // Use this for initialization
    void Start ()
    {
        this.InitAttackUserInfo();
    }

    //初始化
    private void InitAttackUserInfo()
    {
        GameObject userdataMgr = GameObject.Find("UserInfoDataManager");
		if( userdataMgr != null){
			userDataMgr = MainDataManager.GetEquipCharManager();
            this.setAttackUserImg();
		}
    }

    public void setAttackUserImg()
    {
		// Requires userDataMgr, which only InitAttackUserInfo sets, so a direct call before that
		// setup fails.
		UserLoginInfo attackUserInfo = userDataMgr.gmq();
		FQ.B(userImage, attackUserInfo.IMG_URL, true);
    }
}
