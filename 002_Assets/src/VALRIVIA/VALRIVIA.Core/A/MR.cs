/*
 * Resolves the language code for localized text and picks the matching entry from JSON holding one
 * string per language. The code comes from the LANG_TYPE preference, falling back to the device
 * language.
 */
using System.Reflection;
using UnityEngine;
using LitJson2;
using GameCore;

namespace A
{
	public sealed class MR
	{
		[GameCore.GameData]
		public sealed class LR
		{
			public string ko;
			public string ja;
			public string en;
			public string ch;
			public string zh_tw;
		}

        public static string aoy = "ja";
		public static string B(string key)
		{
			string text = Localizer.Translate(key);
			return text;
		}

		/// <summary>
		/// 현재 언어설정을 가져옵니다.
		/// </summary>
		public static string B()
		{
			// An empty or missing stored value lets the device language decide.
			string text = PlayerPrefsUtil.GetString("LANG_TYPE", null, false, true);
			if (string.IsNullOrEmpty(text))
			{
				text = D();
			}
			return text;
		}

		/// <summary>
		/// 항상 최신의 언어설정을 가져옵니다.
		/// </summary>
		public static string C()
		{
			var text = B();
			return text;
		}

		/// <summary>
		/// Japanese maps to ja, Korean to ko, and every other system language to en.
		/// </summary>
		private static string D()
		{
			string text = string.Empty;
			SystemLanguage systemLanguage = Application.systemLanguage;
			if (systemLanguage != SystemLanguage.Japanese)
			{
				if (systemLanguage != SystemLanguage.Korean)
				{
					text = "en";
				}
				else
				{
					text = "ko";
				}
			}
			else
			{
				text = "ja";
			}
			return text;
		}

		/// <summary>
		/// Parses the JSON into LR and returns the field whose name equals the current code, e.g.
		/// "ko" returns ko; with no matching field the result stays null.
		/// </summary>
		public static string C(string text)
		{
			string result = null;

			var val = LitJson2.JsonMapper.ToObject<LR>(text);

			foreach (var valProperty in typeof(LR).GetFields())
			{
				if (valProperty.Name == B())
				{
					result = valProperty.GetValue(val) as string;
					break;
				}
			}

			return result;
		}
	}
}
