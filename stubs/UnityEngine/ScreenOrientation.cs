// Stand-in for UnityEngine.ScreenOrientation: the ways the screen may be turned.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		LandscapeLeft = 3,
		AutoRotation = 5,
	}
}
