/*
 * Shows the user's A_PT with group separators. It is redrawn on every enable and on each
 * USER_INFO_COMPLETE event.
 */
using UnityEngine;
using Datas;

public class AccountPtDisplayController : MonoBehaviour {
    public UILabel AccountPtLabel;
    
    void Start () {
        MainDataManager.instance.AddEvent(MainData.USER_INFO_COMPLETE, gameObject, drawUserInfo);
    }
    void OnEnable() {
        drawUserInfo();
    }


    void drawUserInfo() {
        UserData myInfo = MainDataManager.getUserData();
        AccountPtLabel.text = string.Format("{0:#,0}", myInfo.A_PT);
    }
}
