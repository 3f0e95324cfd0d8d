/*
 * On each enable, and when clearNew is called, sets the badge from the friend manager's
 * gel("INVITER") result.
 */
using UnityEngine;

public class BuddyInviterBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;

	void OnEnable () 
    {
        _checkNew();
	}

    private void _checkNew()
    {
        NewIconLayer.SetActive(MainDataManager.GetFriendManager().gel("INVITER"));
    }

    void clearNew()
    {
        _checkNew();
    }
}
