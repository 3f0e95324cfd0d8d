/*
 * In Start, registers _checkNew with the battle manager's B for both HZ.H and HZ.N on this object.
 * It runs _checkNew on each enable and hides the badge, if one is assigned, whenever the object is
 * disabled.
 */
using UnityEngine;

public class ItemBtnNewController : MonoBehaviour 
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;

	// Use this for initialization
	void Start () 
    {
        MainDataManager.GetBattleManager().B(A.TBB.HZ.H, gameObject, new A.TBB.IZ(_checkNew));
        MainDataManager.GetBattleManager().B(A.TBB.HZ.N, gameObject, new A.TBB.IZ(_checkNew));
	}

    void OnEnable()
    {
        _checkNew();
    }

    void OnDisable()
    {
        if (NewIconLayer != null)
            NewIconLayer.SetActive(false);
    }

    private void _checkNew()
    {
    }

    void clearNew()
    {
    }
}
