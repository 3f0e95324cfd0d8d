// Stand-in for UnityEngine.KeyCode: the keys the scripts ask about.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
	}
}
