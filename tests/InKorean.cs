namespace Tests
{
	// Tests that check the code's messages in Korean, whatever language an earlier test of the run chose.
	public abstract class InKorean
	{
		protected InKorean()
		{
			UnityEngine.PlayerPrefs.SetString("LANG_TYPE", "ko");
			GameCore.Localizer.dict = null;
		}
	}
}
