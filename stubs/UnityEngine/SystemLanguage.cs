// Stand-in for UnityEngine.SystemLanguage.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Japanese = 22,
		Korean = 23
	}
}
