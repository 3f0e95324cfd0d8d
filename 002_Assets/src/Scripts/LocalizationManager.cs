/*
 * Component holding only a langKey string; DestoryThis does nothing.
 */
using UnityEngine;
using GameCore;

public class LocalizationManager : MonoBehaviour {

	public string langKey = string.Empty;
	#region MonoBehaviour

	#endregion

	void DestoryThis()
	{
	}
}
