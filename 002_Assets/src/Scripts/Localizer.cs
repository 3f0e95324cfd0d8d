/*
 * Builds a dictionary from text ID to translated text. Entries come from the language pack or
 * LangPack's initial base, or else from the Resources JSON "Common/<locale>C". Translate looks
 * text up by the hex SHA-1 of its UTF-8 bytes and falls back to the text itself. GetString
 * initializes lazily on first use.
 */
namespace GameCore
{
	using LitJson2;
	using System;
	using System.Collections.Generic;
	using System.Security.Cryptography;
	using System.Text;
	using UnityEngine;
	using A;
	using Util;

	public static class Localizer
	{
		public static Dictionary<string, string> dict = null;
		public static readonly string[] locales = new string[]
		{
			"ko",
			"ja",
			"en",
			"zh-TW",
			"th"
		};

		/// <summary>
		/// Index into locales; Initialize overwrites it.
		/// </summary>
		public static int locale_idx = 1;
		private static Localizer.Localize[] langEntries = null;

		/// <summary>
		/// The Hangul syllable range U+AC00 to U+D7A3, used by ConvertHash.
		/// </summary>
		public static ushort minKoreanCharacter = 44032;
		public static ushort maxKoreanCharacter = 55203;
		public static void Initialize()
		{
			dict = new Dictionary<string, string>();
			string szLocale = MR.B();
			List<string> listTypes = new List<string>(locales);
			locale_idx = listTypes.IndexOf(szLocale);
			GameLog.Print("locale idx: " + locale_idx);
			GameLog.Print("locale type: " + szLocale);
			// An unknown locale from MR.B() is replaced by MR.aoy, which is also stored under
			// LANG_TYPE.
			if (locale_idx == -1)
			{
				PlayerPrefsUtil.SetString("LANG_TYPE", MR.aoy, false, false);
				locale_idx = listTypes.IndexOf(MR.aoy);
			}

			LangPack langPack = MainDataManager.instance == null ? null : MainDataManager.GetLangPack();
			if (langPack != null)
			{
				GameLog.Trace("NOT NULL : LOAD LANG PACK ");
				langEntries = MainDataManager.GetLangPack().GetBaseLang();
			}
			else
			{
				GameLog.Trace("NULL : LOAD LANG PACK2 ");
				langEntries = LangPack.GetInitBaseLang();
			}

			if (langEntries == null)
			{
				TextAsset textAsset = Resources.Load("Common/" + locales[locale_idx] + "C", typeof(TextAsset)) as TextAsset;
				if (textAsset == null)
				{
					GameLog.Trace("failed to load locale " + locales[locale_idx]);
					return;
				}

				langEntries = JsonMapper.ToObject<Localizer.Localize[]>(GameExtensions.ToUtf8String(textAsset.bytes));
			}

			foreach (Localizer.Localize localize in langEntries)
			{
				// A duplicate ID makes Dictionary.Add throw, leaving dict only partly filled.
				dict.Add(localize.ID, localize.TXT);
			}
		}

		/// <summary>
		/// Rebuilds the dictionary for the current locale_idx without re-reading the locale.
		/// </summary>
		public static void Setup()
		{
			langEntries = null;
			dict = new Dictionary<string, string>();
			LangPack langPack = MainDataManager.instance == null ? null : MainDataManager.GetLangPack();
			if (langEntries == null)
			{
				if (langPack != null)
				{
					GameLog.Trace("NOT NULL : LOAD LANG PACK ");
					langEntries = MainDataManager.GetLangPack().GetBaseLang();
				}
				else
				{
					GameLog.Trace("NULL : LOAD LANG PACK2 ");
					langEntries = LangPack.GetInitBaseLang();
				}
			}

			if (langEntries == null)
			{
				TextAsset textAsset = Resources.Load("Common/" + locales[locale_idx] + "C", typeof(TextAsset)) as TextAsset;
				if (textAsset == null)
				{
					GameLog.Trace("failed to load locale " + locales[locale_idx]);
					return;
				}

				langEntries = JsonMapper.ToObject<Localizer.Localize[]>(GameExtensions.ToUtf8String(textAsset.bytes));
			}

			foreach (Localizer.Localize localize in langEntries)
			{
				dict.Add(localize.ID, localize.TXT);
			}
		}
		/// <summary>
		/// Returns the same key Translate would use, but only for text containing a Hangul
		/// syllable; otherwise it returns an empty string.
		/// </summary>
		public static string ConvertHash(string src)
		{
			bool hasKorean = false;
			foreach (char c in src)
			{
				if (minKoreanCharacter <= c && c <= maxKoreanCharacter)
				{
					hasKorean = true;
					break;
				}
			}

			if (!hasKorean)
				return string.Empty;

			using (SHA1 m = SHA1.Create())
			{
				byte[] hashValue = m.ComputeHash(Encoding.UTF8.GetBytes(src));
				return GameExtensions.ToHex(hashValue);
			}
		}

		[GameData]
		public sealed class Localize
		{
			public string ID;
			public string TXT;
		}

		public static string GetString(string key, string defaultValue)
		{
			if (string.IsNullOrEmpty(key))
				return defaultValue;

			// Lazy load happens only when dict is null, so an empty dict never reloads.
			if (dict == null)
				Initialize();

			string value;
			if (dict.TryGetValue(key, out value) == false)
			{
				return defaultValue;
			}

			return string.IsNullOrEmpty(value) ? defaultValue : value;
		}

		/// <summary>
		/// For example, Translate("hello") returns "hello" unless dict has an entry under the hex
		/// SHA-1 of "hello".
		/// </summary>
		public static string Translate(string defaultValue)
		{
			SHA1 m = SHA1.Create();
			try
			{
				byte[] hashValue = m.ComputeHash(Encoding.UTF8.GetBytes(defaultValue));
				string _key = GameExtensions.ToHex(hashValue);
				return GetString(_key, defaultValue);
			}
			finally
			{
				if (m != null)
				{
					((IDisposable)m).Dispose();
				}
			}
		}

	}
}
