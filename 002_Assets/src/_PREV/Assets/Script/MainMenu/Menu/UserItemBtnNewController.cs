/*
 * Runs _checkNew on each enable and registers it for the battle manager's HZ.H callback. When
 * checkNew is started as a coroutine, it runs _checkNew again after a five-second wait.
 */
using UnityEngine;
using System.Collections;

public class UserItemBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;

    void OnEnable()
    {
        _checkNew();
    }

    void Start()
    {
        MainDataManager.GetBattleManager().B(A.TBB.HZ.H, gameObject, new A.TBB.IZ(_checkNew));
    }

    IEnumerator checkNew()
    {
        yield return new WaitForSeconds(5.0f);
        _checkNew();
    }

    private void _checkNew()
    {
    }

    void clearNew()
    {
    }
}
