/*
 * Shows the new icon on each enable when getMyAllNewCheckAcc returns any entries.
 */
using A;
using UnityEngine;

public class AccBookBtnNewController : MonoBehaviour
{
	public GameObject NewIconLayer;

	void OnEnable()
	{
		this._checkNew();
	}

	private void _checkNew()
	{
		this.NewIconLayer.SetActive(MainDataManager.instance.getMyAllNewCheckAcc().Count > 0);
	}

	private void clearNew()
	{
	}
}
