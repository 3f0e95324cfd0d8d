namespace GameCore
{
	using LitJson2;
	using System;
	using System.Text;

	/// <summary>
	/// The language pack that the server hands out ("lang_pack"): entries of ID and text, kept in
	/// PlayerPrefs under RESOURCE_lang_pack as base64 JSON once downloaded. Localizer reads it before
	/// the Resources file Common/&lt;locale&gt;C.
	/// </summary>
	public sealed class LangPack
	{
		[GameData]
		public sealed class Entry
		{
			public string ID;
			public string TXT;
		}

		private Entry[] entries;

		public LangPack(Entry[] entries)
		{
			this.entries = entries;
		}

		public Localizer.Localize[] GetBaseLang()
		{
			if (entries == null)
				return null;

			Localizer.Localize[] result = new Localizer.Localize[entries.Length];
			for (int i = 0; i < entries.Length; i++)
			{
				result[i] = new Localizer.Localize();
				result[i].ID = entries[i].ID;
				result[i].TXT = entries[i].TXT;
			}
			return result;
		}

		// the downloaded pack, or null when none was saved
		public static Localizer.Localize[] GetInitBaseLang()
		{
			string saved = PlayerPrefsUtil.GetString("RESOURCE_lang_pack", null, false, true);
			if (string.IsNullOrEmpty(saved))
				return null;

			Entry[] entries = JsonMapper.ToObject<Entry[]>(Encoding.UTF8.GetString(Convert.FromBase64String(saved)));
			return new LangPack(entries).GetBaseLang();
		}

		// a new pack was downloaded: the next look-up reads it again
		public static void LoadPack()
		{
			Localizer.dict = null;
		}

		public static void Apply()
		{
			Localizer.Setup();
		}
	}
}
