// Stand-in for UnityEngine.SystemLanguage.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English = 10,
		Japanese = 22,
		Korean = 23
	}
}
