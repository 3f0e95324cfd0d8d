// Stand-in for UnityEngine.SystemInfo: the machine the player runs on.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string operatingSystem
		{
			get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
		}

		public static string deviceModel
		{
			get { return "PC"; }
		}
	}
}
