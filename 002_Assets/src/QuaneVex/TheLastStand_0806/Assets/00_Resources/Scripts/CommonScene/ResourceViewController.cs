/*
 * Each time it is enabled, it shows exactly one of two resource panels: the league panel while the
 * menu reports the league layer, otherwise the common one.
 */
using UnityEngine;

public class ResourceViewController : MonoBehaviour {
	public GameObject commonResourceViewLayer;
	public GameObject leagueResourceViewLayer;
	public MenuController menuController;



	void OnEnable() {
		setResourcePanel ();
	}


	public void setResourcePanel() { 
		if (menuController.isLeagueLayer ()) {
			commonResourceViewLayer.SetActive (false);
			leagueResourceViewLayer.SetActive (true);
		} else {
			commonResourceViewLayer.SetActive (true);
			leagueResourceViewLayer.SetActive (false);
		}
	}

}
