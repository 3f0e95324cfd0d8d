using UnityEngine;

public class EndingController : MonoBehaviour {


	public UITexture bannerImage;

	public void ApplicationQuit()
	{
		GameLog.Print("===ApplicationQuit===");
		MainDataManager.ApplicationQuit();
	}

	public void launchEndingCGP()
	{
		GameLog.Print("=============launchEndingCGP==============");
	}


	
	public void setBannerImage( string url )
	{
		AssetLoadManager.SpriteLoad( bannerImage, url, true ); 
	}
}
