/*
 * Keeps three read-only identifier strings, all assigned once in the constructor and never changed
 * afterward, alongside overloaded public methods named B, C and D.
 */
namespace A
{
	public sealed class GX
	{
		private readonly string appId;

		private readonly string appKey;

		private readonly string packageName;

		public GX()
		{
			this.appId = "YOUR_APP_ID";
			this.appKey = "YOUR_APP_KEY";
			this.packageName = "com.example.game";
		}

		public void B()
		{
		}

		public void C()
		{
		}

		public void B(UserLoginInfo value)
		{
		}

		public void D(string first, string second)
		{
		}

		public void B(MD value)
		{
		}
	}
}
