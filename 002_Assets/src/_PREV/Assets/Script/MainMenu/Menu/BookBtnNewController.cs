/*
 * Shows the badge when either gko or glr from the battle manager returns a non-empty collection.
 */
using UnityEngine;

public class BookBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;
    private bool started;

    void OnEnable()
    {
        // Nothing runs here until Start has checked once; after that, each re-enable checks again.
        if (started)
            _checkNew();
    }

	void Start () 
    {
        _checkNew();
    }

    private void _checkNew()
    {
        started = true;
        NewIconLayer.SetActive((MainDataManager.GetBattleManager().gko().Count > 0) ||(MainDataManager.GetBattleManager().glr().Count >0));
    }

    void clearNew()
    {
    }
}
