// Stand-in for UnityEngine.AsyncOperation: a scene load that the host finishes at the next frame.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;

		public bool isDone
		{
			get { return done; }
		}

		/// <summary>
		/// Progress here is only ever 0 or 1, whereas Unity's rises step by step during the load.
		/// </summary>
		public float progress
		{
			get { return done ? 1f : 0f; }
		}
	}
}
