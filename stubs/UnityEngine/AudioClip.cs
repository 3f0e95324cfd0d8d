// Stand-in for UnityEngine.AudioClip: a sound asset (missing art: silent).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
