/*
 * Holds one benefit row: setVIP writes the title and the upgrade text into its two labels.
 */
using UnityEngine;


public class VIPSlotController : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel upgradeLabel;

	void Start () {
	
	}


	void Update () {
	
	}


	public void setVIP(string title, string upgrade ) {
		this.titleLabel.text = title;
		this.upgradeLabel.text = upgrade;
	}



}
