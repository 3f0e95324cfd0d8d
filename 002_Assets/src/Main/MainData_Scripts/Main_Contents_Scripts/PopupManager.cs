using System.Collections.Generic;
using UnityEngine;

// 이름으로 여는 팝업 ("Popup/Popup_" + 이름 의 프리팹) 을 00_Common 아래에 열고, 연 순서대로 가진다.
public class PopupManager
{
	private List<GameObject> openPopups = new List<GameObject>();

	public GameObject showPopup(string name) {
		GameObject popup = (GameObject) Object.Instantiate(Resources.Load("Popup/Popup_" + name, typeof(GameObject)));
		popup.transform.parent = GameObject.Find("00_Common").transform;
		popup.transform.localPosition = new Vector3(0, 0, -10000);
		popup.transform.localScale = new Vector3(1, 1, 1);
		popup.name = "Popup_" + name;
		popup.SetActive(true);
		openPopups.Add(popup);
		return popup;
	}

	// 이름의 팝업을 닫는다. 이름이 비었으면 마지막에 연 팝업.
	public void closePopup(string name) {
		openPopups.RemoveAll(p => p == null);
		GameObject popup = null;
		if (string.IsNullOrEmpty(name)) {
			if (openPopups.Count > 0) {
				popup = openPopups[openPopups.Count - 1];
			}
		} else {
			popup = openPopups.FindLast(p => p.name == "Popup_" + name);
		}
		if (popup != null) {
			openPopups.Remove(popup);
			Object.Destroy(popup);
		}
	}
}
