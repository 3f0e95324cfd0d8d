/*
 * Switches the payment screen between gem, gold and ticket tabs. setType records the chosen tab
 * and shows that tab's layer and on-button while showing the off-buttons of the other tabs. It
 * then asks the chosen layer's controller to load its products. Gold and ticket layers use
 * BuyProductController with the type string, and gems use PaymentGemController.
 */
using UnityEngine;

public class PaymentGemMainController : MonoBehaviour
{
	public GameObject GemLayer;
	public GameObject BtnGemOffLayer;
	public GameObject BtnGemOnLayer;
	public GameObject GoldLayer;
	public GameObject BtnGoldOffLayer;
	public GameObject BtnGoldOnLayer;
	public GameObject TicketLayer;
	public GameObject BtnTicketOffLayer;
	public GameObject BtnTicketOnLayer;
	private string on_type;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
	}

	public void setGemLayer()
	{
		this.setType("GEM");
	}

	public void setGoldLayer()
	{
		this.setType("GOLD");
	}

	public void setTicketLayer()
	{
		this.setType("TICKET");
	}

	public void setType(string type)
	{
		this.on_type = type;
		this.setTab();
		switch (type)
		{
		case "GOLD":
			this.GoldLayer.GetComponent<BuyProductController>().getProductList(type);
			break;
		case "TICKET":
			this.TicketLayer.GetComponent<BuyProductController>().getProductList(type);
			break;
		// Any type other than GOLD or TICKET loads the gem list. For a type that is not GEM,
		// setTab leaves all three layers hidden.
		default:
			this.GemLayer.GetComponent<PaymentGemController>().getProductList();
			break;
		}
	}

	private void setTab()
	{
		// Each flag drives one layer and its on-button, and the inverse drives its off-button, so
		// at most one tab looks selected.
		bool flag = this.on_type == "GEM";
		bool flag2 = this.on_type == "GOLD";
		bool flag3 = this.on_type == "TICKET";
		this.GemLayer.SetActive(flag);
		this.BtnGemOnLayer.SetActive(flag);
		this.BtnGemOffLayer.SetActive(!flag);
		this.GoldLayer.SetActive(flag2);
		this.BtnGoldOnLayer.SetActive(flag2);
		this.BtnGoldOffLayer.SetActive(!flag2);
		this.TicketLayer.SetActive(flag3);
		this.BtnTicketOnLayer.SetActive(flag3);
		this.BtnTicketOffLayer.SetActive(!flag3);
	}
}
