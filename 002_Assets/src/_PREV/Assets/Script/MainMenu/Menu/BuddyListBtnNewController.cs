/*
 * Sets the badge from gel("INGAME") on each enable, and again whenever the public checkNew or
 * clearNew runs.
 */
using UnityEngine;

public class BuddyListBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;

	void OnEnable () 
    {
        checkNew();
	}

    public void checkNew()
    {
        NewIconLayer.SetActive(MainDataManager.GetFriendManager().gel("INGAME"));
    }

    void clearNew()
    {
        checkNew();
    }
}
