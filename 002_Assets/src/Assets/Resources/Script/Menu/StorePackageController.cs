/*
 * Runs a package store popup. showProduct fetches an image URL for a fixed key and shows the popup
 * only when a URL comes back, and the three buy buttons map to product indices 4 to 6. Buying and
 * closing each wait for a confirm dialog, while closePopupForce closes at once.
 */
using UnityEngine;

public class StorePackageController : MonoBehaviour
{

	public UITexture imageTexture;
	
	private int product_idx;
	private A.MMB product;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void closePopup()
	{
		// _closePopup is passed as the confirm callback rather than called here.
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm ( "정말 팝업을 닫으시겠습니까?\n팝업을 닫으셔도 상점에서 해당 가격의 상품 구매시\n동일한 혜택을 받으실 수 있습니다 :)".Localize (), _closePopup );
	}
	
	public void closePopupForce()
	{
		_closePopup();
	}
	
	private void _closePopup()
	{
		this.gameObject.SetActive (false);
		GameObject.Find("00_Common").GetComponent<MainViewController>().showSpecialProductLayer(false);
	}
	
	public void buyProduct1()
	{
		buyProduct(4);
	}
	
	public void buyProduct2()
	{
		buyProduct(5);
	}
	
	public void buyProduct3()
	{
		buyProduct(6);
	}

	public void buyProduct( int idx )
	{
		this.product_idx = idx;
		
		GameLog.Print("product_idx : " + product_idx);
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm ( "해당 상품을 구매하시겠습니까?".Localize (), _buyProduct);
	}
	
	public void _buyProduct()
	{
		// product_idx was set by buyProduct before the confirm dialog, so this reads the index the
		// user chose.
		this.product = MainDataManager.instance.GetBuyInfo(this.product_idx);
		
		MainDataManager.instance.RequestPayment("Payment");
	}
	
	private void _buyProductEnd( A.VLB result )
	{
		if ( result.RESULT ) 
		{
			MainDataManager.instance.RequestEntry(UserDataManager.RequestType.USER_INFO);

			string append = "";
			// An extra server message, when present, is added on its own line.
			if (!string.IsNullOrEmpty(result.RESULT_MSG))
				append = "\n" + result.RESULT_MSG;

			// Success and failure both pass _closePopup to the alert.
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert("아이템 구매를 완료하였습니다.".Localize () + append, _closePopup);
		} 
		else 
		{
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert("구매 중 오류가 발생했습니다.".Localize (), _closePopup);
		}
	}
	
	public void showProduct()
	{
		if ( ! NetworkManager.IsNetworkAvailable() )
		{
			return;
		}

		// Does nothing while a RESULT_GACHA object is in the scene.
		if(GameObject.Find("RESULT_GACHA") != null){
			return;
		}
			
		// The key builds up to STORE_PACKAGE_AOS_IMG.
		string titleCode = "STORE_PACKAGE_";

		titleCode += "AOS";

		titleCode += "_IMG";
		
		MainDataManager.instance.getIxmetroCSV ( titleCode, _showProduct );
	}
	
	private void _showProduct( A.VLB result )
	{
			string imgUrl = result.STRING_VALUE;
			
			if ( ! string.IsNullOrEmpty (imgUrl) )
			{
				FQ.B( imageTexture, imgUrl, true ); 
				this.gameObject.SetActive ( true );
			}
	}
}
