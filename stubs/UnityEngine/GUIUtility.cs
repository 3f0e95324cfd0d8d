// Stand-in for UnityEngine.GUIUtility: the system clipboard (systemCopyBuffer), kept in memory for the run.
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = string.Empty;
	}
}
