using System.Collections;

namespace A
{
	/// <summary>
	/// 액션 트리거들의 배열입니다.
	/// </summary>
	public sealed class NL
	{
		public readonly System.Collections.ArrayList abi;

		public NL()
		{
			this.abi = new System.Collections.ArrayList();
		}

		/// <summary>
		/// The new list holds the same trigger objects as the old one. A null source gives an empty
		/// list.
		/// </summary>
		public NL( NL nl)
		{
			if (nl == null)
			{
				this.abi = new System.Collections.ArrayList();
			}
			else
			{
				this.abi = new System.Collections.ArrayList(nl.abi);
			}
		}

		/// <summary>
		/// 해당 트리거를 앞에 끼워넣습니다.
		/// </summary>
		public void B(object  B_TRIGGERS_BEFORE)
		{
			// The newest trigger goes first, so B<T>() finds it before older ones of the same
			// type.
			this.abi.Insert(0, B_TRIGGERS_BEFORE);
		}

		/// <summary>
		/// 해당 형식의 첫 트리거를 찾습니다. 없으면 null.
		/// </summary>
		public T B<T>() where T : class
		{
			foreach (object trigger in this.abi)
			{
				T found = trigger as T;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
