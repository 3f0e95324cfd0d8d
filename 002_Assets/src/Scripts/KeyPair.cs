namespace GameCore
{
	using System.Collections.Generic;

	/// <summary>
	/// Two values as one key of a table (A.GlobalData's recipe tables: the type and the index of a result or
	/// a source): equal when both values are equal.
	/// </summary>
	public sealed class KeyPair<TFirst, TSecond>
	{
		private readonly TFirst first;
		private readonly TSecond second;

		public KeyPair(TFirst first, TSecond second)
		{
			this.first = first;
			this.second = second;
		}

		public override bool Equals(object obj)
		{
			KeyPair<TFirst, TSecond> other = obj as KeyPair<TFirst, TSecond>;
			return other != null && EqualityComparer<TFirst>.Default.Equals(first, other.first) && EqualityComparer<TSecond>.Default.Equals(second, other.second);
		}

		public override int GetHashCode()
		{
			return EqualityComparer<TFirst>.Default.GetHashCode(first) * 31 + EqualityComparer<TSecond>.Default.GetHashCode(second);
		}
	}
}
