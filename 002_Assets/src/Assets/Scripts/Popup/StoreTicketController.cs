/*
 * Holds inspector references and settings for one ticket store entry; no behavior is defined here.
 */
using UnityEngine;

using A;

public class StoreTicketController : MonoBehaviour {
	public int product_idx = 0;
	public UILabel titleLabel;
	public UILabel productValueLabel;
	public UILabel paymentValueLabel;
	public UILabel extraValueLabel;
	public GameObject extraLayer;
	public string resourceType = "TICKET";
}
