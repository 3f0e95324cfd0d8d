/*
 * Holds the black market and shop tab layers; OnEnable does nothing.
 */
using A;
using UnityEngine;

public class MenuStoreInitializer : MonoBehaviour
{
	public GameObject blackMarketLayer;
	public GameObject ShopTabLayer;

	void OnEnable()
	{
	}
}
