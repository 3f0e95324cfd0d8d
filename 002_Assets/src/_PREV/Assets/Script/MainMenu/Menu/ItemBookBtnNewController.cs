/*
 * Shows the badge on each enable when the battle manager's glr collection is non-empty.
 */
using UnityEngine;

public class ItemBookBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;

	void OnEnable () 
    {
        _checkNew();
	}

    private void _checkNew()
    {
        NewIconLayer.SetActive(MainDataManager.GetBattleManager().glr().Count>0);
    }

    void clearNew()
    {
    }
}
