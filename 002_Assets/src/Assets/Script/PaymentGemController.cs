/*
 * Builds the gem shop list by asking the server for NORMAL products and making one slot per
 * product in the grid. On Apple platforms the list first goes through getProductsInfo, which asks
 * the store for display prices by product id. cbGetPaymentGemList then copies those prices onto
 * the products before setPaymentGemList draws them. On other platforms the server list goes
 * straight to setPaymentGemList. Both paths end the forced loading state there, and the Apple path
 * is the one that starts it.
 */
using System;
using Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaymentGemController : MonoBehaviour
{
	public UIGrid grid;
	public GameObject slot;
	private List<A.MMB> product_list;
	private int idx;
	/// <summary>
	/// Sent with the product-list request to choose which group of products is fetched.
	/// </summary>
	private string PRODUCT_TYPE = "NORMAL";

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// Calls the shared cancel hook once and clears it, so a later call does nothing until the hook
	/// is set again.
	/// </summary>
	private void cancelLoading()
	{
		if (DataChef.GameData.cancelCall != null)
		{
			DataChef.GameData.cancelCall();
			DataChef.GameData.cancelCall = null;
		}
	}

	public void getProductList()
	{
		if (PlatformInfo.isApplePlatform)
		{
			MainDataManager.GetEquipCharManager().B(this.PRODUCT_TYPE, new Action<List<A.MMB>>(this.getProductsInfo));
		}
		else
		{
			MainDataManager.GetEquipCharManager().B(this.PRODUCT_TYPE, new Action<List<A.MMB>>(this.setPaymentGemList));
		}
	}

	private void getProductsInfo(List<A.MMB> list)
	{
		MainViewController.forceLoadingStart();
		this.product_list = list;
		ArrayList arrayList = new ArrayList();
		foreach (A.MMB current in this.product_list)
		{
			arrayList.Add(current.PRODUCT_ID);
			GameLog.Print("Add sProductsArray " + current.PRODUCT_ID);
		}
		MainDataManager.GetFirebaseManager().B(arrayList, new Action<Dictionary<string, string>>(this.cbGetPaymentGemList));
	}

	private void cbGetPaymentGemList(Dictionary<string, string> dic_display_price)
	{
		List<A.MMB> list = new List<A.MMB>();
		foreach (A.MMB current in this.product_list)
		{
			// Products with no store price keep the display value they came with from the server.
			if (dic_display_price.ContainsKey(current.PRODUCT_ID))
			{
				current.PAYMENT_DP_VALUE = dic_display_price[current.PRODUCT_ID];
			}
			list.Add(current);
		}
		this.setPaymentGemList(list);
	}

	private void setPaymentGemList(List<A.MMB> list)
	{
		this.cancelLoading();
		MainViewController.forceLoadingEnd();
		// Old slots are destroyed and the index reset before rebuilding, so slot names start again
		// at Slot_00.
		this.clearProductList();
		using (List<A.MMB>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				A.MMB current = enumerator.Current;
				this.makeSlot(current);
			}
		}
		this.grid.Reposition();
	}

	private void makeSlot(A.MMB product)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.slot) as GameObject;
		gameObject.transform.parent = this.grid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new Vector3(0f, 0f, -10f);
		PaymentGemSlotController component = gameObject.GetComponent<PaymentGemSlotController>();
		// Slots are named in creation order, which gives the grid a stable sort key.
		component.gameObject.name = "Slot_" + this.fillZero(this.idx);
		component.setProductInfo(product);
		this.idx++;
	}

	private void clearProductList()
	{
		GameExtensions.DestroyChildren(this.grid);
		this.idx = 0;
	}

	private string fillZero(int idx)
	{
		// Pads to two digits by taking the last two characters: 7 gives "007" and then "07".
		string text = "00" + idx;
		return text.Substring(text.Length - 2);
	}
}
