/*
 * Handles the ending screen's buttons: quitting through MainDataManager, a logging-only hook and
 * loading a banner from a URL.
 */
using UnityEngine;

public class EndingController : MonoBehaviour {


	public UITexture bannerImage;

	public void ApplicationQuit()
	{
		GameLog.Print("===ApplicationQuit===");
		MainDataManager.QuitApplication();
	}

	public void launchEndingCGP()
	{
		GameLog.Print("=============launchEndingCGP==============");
	}


	
	public void setBannerImage( string url )
	{
		FQ.B( bannerImage, url, true ); 
	}
}
