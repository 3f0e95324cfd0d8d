/*
 * Shows a gold amount with group separators, so 1234567 reads 1,234,567, and destroys its own
 * object on close.
 */
using UnityEngine;

public class GetGoldController : MonoBehaviour {

	public GameObject goldSlot;
	public UILabel goldLabel;

	void Start () {

	}

	void Update () {

	}

	public void setGold(int gold) {
		goldLabel.text = string.Format("{0:#,0}", gold);
	}

	private void close() {
		Destroy(gameObject);
	}
}
