/*
 * Logs the friend manager's gel("KAKAO") result and applies it to the badge. This happens on each
 * enable and on public checkNew or clearNew calls.
 */
using UnityEngine;
using A;

public class KakaoBuddyListBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;

	void OnEnable () 
    {
        checkNew();
	}

    public void checkNew()
    {
        GameLog.Print("NEW IEMS : " + MainDataManager.GetFriendManager().gel("KAKAO"));
        NewIconLayer.SetActive(MainDataManager.GetFriendManager().gel("KAKAO"));
    }

    void clearNew()
    {
        checkNew();
    }
}
