using UnityEngine;

public class EndingController : MonoBehaviour {


	public UITexture bannerImage;

	public void ApplicationQuit()
	{
		Log.R("===ApplicationQuit===");
		MainDataManager.QuitApplication();
	}

	public void launchEndingCGP()
	{
		Log.R("=============launchEndingCGP==============");
	}


	
	public void setBannerImage( string url )
	{
		FQ.B( bannerImage, url, true ); 
	}
}
