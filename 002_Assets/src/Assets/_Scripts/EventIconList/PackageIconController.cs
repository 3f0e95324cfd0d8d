/*
 * After being enabled, checks once a second until attendance is no longer pending, the dialogue
 * panel exists and is inactive, and no TutorialManager object is present. It then requests the
 * user's special products, shows the package layer, asks it to draw its list, and on the first
 * load opens the package info popup with showAll.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackageIconController : MonoBehaviour {

	public GameObject PackageIconLayer;

	bool loaded = false;
	bool is_first = true;
	void Start () {
	}

	void OnEnable () {
		// Every enable schedules a check, and the loaded flag makes later checks return early.
		Util.GameExtensions.InvokeDelayed(this, startLoad, 1.0f);
	}

	void Update(){
	}

	void startLoad(){
		if(loaded)
			return;

        GameObject ddd = A.RR.B("Camera/90_Tutorial/00_Dialogue_Panel");
        GameObject tutorial_manager = GameObject.Find("TutorialManager");
		if(MainDataManager.instance.is_attend == false &&
            ddd != null &&
			ddd.activeSelf == false && tutorial_manager == null)
		{
			loadPackage();
		}
		else
		{
			// While any condition fails, the check reschedules itself one second later.
			Util.GameExtensions.InvokeDelayed(this, startLoad, 1.0f);
		}
	}

	public void loadPackage(){
		MainDataManager.instance.doWhenUserSpecialProduct(_loadPackage);
	}

	void _loadPackage(List<A.MMB> list){
		loaded = true;
		PackageIconLayer.SetActive(true);
		PackageIconLayer.SendMessage("drawList");

		// The popup opens only on the first successful load of this component.
		if (is_first)
		{
			GameObject ss = GameObject.Find("00_Common");
			ss.GetComponent<MainViewController>().showPackageProductInfo().SendMessage("showAll");
		}
		is_first = false;
	}
}
