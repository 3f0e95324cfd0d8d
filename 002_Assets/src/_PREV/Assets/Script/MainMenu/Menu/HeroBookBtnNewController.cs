/*
 * Calls _checkNew each time the object is enabled and again when clearNew runs.
 */
using UnityEngine;

public class HeroBookBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;

	void OnEnable () 
    {
        _checkNew();
	}

    private void _checkNew()
    {
    }

    void clearNew()
    {
        _checkNew();
    }
}
