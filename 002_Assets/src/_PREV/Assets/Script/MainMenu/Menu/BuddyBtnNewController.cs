/*
 * Sets the friend badge, asking the friend manager for fresh data at most every ten minutes. The
 * first check, and any check more than 10 minutes after the last request, calls B with
 * setNewFriendStatus as the callback. Checks in between read gel("ANY") directly.
 */
using UnityEngine;
using System;

public class BuddyBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;
    private bool started;
    private DateTime lastCheck;

    void OnEnable()
    {
        if (started)
            _checkNew();
    }

	void Start () 
    {
        lastCheck = DateTime.Now;
        _checkNew();
	}

    private void _checkNew()
    {
        DateTime now = DateTime.Now;
        if ((now - lastCheck).TotalMinutes > 10 || !started)
        {
            started = true;
            lastCheck = DateTime.Now;
            MainDataManager.GetFriendManager().B(new A.MV.QU(setNewFriendStatus));
        }
        else
            setNewFriendStatus(MainDataManager.GetFriendManager().gel("ANY"));
    }

    private void setNewFriendStatus(bool result)
    {
        NewIconLayer.SetActive(result);
    }
}
