// Stand-in for UnityEngine.AudioSource: plays its clip; there is no sound, so it is never heard playing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return false; }
		}

		public void Play()
		{
		}

		public void Stop()
		{
		}

		// From 0 (silent) to 1 (full); there is no sound, so it is only kept.
		public float volume { get; set; } = 1f;
	}
}
