using UnityEngine;

public class EndingController : MonoBehaviour {


	public UITexture bannerImage;

	public void ApplicationQuit()
	{
		Log.R("===ApplicationQuit===");
		MainDataManager.ApplicationQuit();
	}

	public void launchEndingCGP()
	{
		Log.R("=============launchEndingCGP==============");
	}


	
	public void setBannerImage( string url )
	{
		AssetLoadManager.SpriteLoad( bannerImage, url, true ); 
	}
}
