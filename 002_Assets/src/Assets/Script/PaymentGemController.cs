using System;
using Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaymentGemController : MonoBehaviour
{
	public UIGrid grid;
	public GameObject slot;
	private List<ProductInfo> product_list;
	private int idx;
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

	private void cancelLoading()
	{
		if (GameData.cancelCall != null)
		{
			GameData.cancelCall();
			GameData.cancelCall = null;
		}
	}

	public void getProductList()
	{
		if (PlatformInfo.isApplePlatform)
		{
			MainDataManager.instance.getProductListV3(this.PRODUCT_TYPE, new Action<List<ProductInfo>>(this.getProductsInfo));
		}
		else
		{
			MainDataManager.instance.getProductListV3(this.PRODUCT_TYPE, new Action<List<ProductInfo>>(this.setPaymentGemList));
		}
	}

	private void getProductsInfo(List<ProductInfo> list)
	{
		MainViewController.forceLoadingStart();
		this.product_list = list;
		ArrayList arrayList = new ArrayList();
		foreach (ProductInfo current in this.product_list)
		{
			arrayList.Add(current.PRODUCT_ID);
			DebugLogger.Log("Add sProductsArray " + current.PRODUCT_ID);
		}
		MainDataManager.purchaseInstance.loadProductsInfo(arrayList, new Action<Dictionary<string, string>>(this.cbGetPaymentGemList));
	}

	private void cbGetPaymentGemList(Dictionary<string, string> dic_display_price)
	{
		List<ProductInfo> list = new List<ProductInfo>();
		foreach (ProductInfo current in this.product_list)
		{
			if (dic_display_price.ContainsKey(current.PRODUCT_ID))
			{
				current.PAYMENT_DP_VALUE = dic_display_price[current.PRODUCT_ID];
			}
			list.Add(current);
		}
		this.setPaymentGemList(list);
	}

	private void setPaymentGemList(List<ProductInfo> list)
	{
		this.cancelLoading();
		MainViewController.forceLoadingEnd();
		this.clearProductList();
		using (List<ProductInfo>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ProductInfo current = enumerator.Current;
				this.makeSlot(current);
			}
		}
		this.grid.Reposition();
	}

	private void makeSlot(ProductInfo product)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.slot) as GameObject;
		gameObject.transform.parent = this.grid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new Vector3(0f, 0f, -10f);
		PaymentGemSlotController component = gameObject.GetComponent<PaymentGemSlotController>();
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
		string text = "00" + idx;
		return text.Substring(text.Length - 2);
	}
}
