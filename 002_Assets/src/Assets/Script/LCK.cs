namespace Belvoto
{
	// 로그인 종류 (FX.mLoginType): LINE 계정으로 로그인했으면 DDB (0), Guest 이면 1.
	public static class LCK
	{
		public const int DDB = 0;
	}
}
