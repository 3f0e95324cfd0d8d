/*
 * Splits precomposed Hangul syllables into initial, medial and final indices and uses the final
 * index to pick Korean particle forms (로/으로, 이/가, 을/를) for a word. Each particle method looks only
 * at the last character; empty input gives an empty string, and a non-Hangul last character gets
 * the form used when there is no final consonant.
 */
using LitJson2;
using UnityEngine;
using GameCore;

namespace A
{
	public static class NR
	{
		private static ushort hangulFirst = 44032;
		private static ushort hangulLast = 55203;
		private static ushort nextVowelChar = 44060;
		private static ushort nextInitialChar = (ushort)45208;
		public static int apc = 8;

		/// <summary>
		/// From the constants, initialStep is 1176 and vowelStep is 28.
		/// </summary>
		private static ushort initialStep = (ushort)(nextInitialChar - hangulFirst);
		private static ushort vowelStep = (ushort)(nextVowelChar - hangulFirst);

		/// <summary>
		/// 한글의 초성, 중성, 종성을 가져옵니다
		/// </summary>
		public static bool B(char hangul, out int cho, out int joong, out int jong)
		{
			// Characters outside hangulFirst to hangulLast return false with all three indices
			// zero.
			if (hangul < hangulFirst ||
				hangul > hangulLast)
			{
				cho = joong = jong = 0;
				return false;
			}

			// E.g. the first code point after hangulFirst gives curPos 1, so cho 0, joong 0, jong
			// 1.
			var curPos = hangul - hangulFirst;
			
			cho = curPos / initialStep;

			curPos = curPos % initialStep;
			joong = curPos / vowelStep;

			curPos = curPos % vowelStep;
			jong = curPos % vowelStep;

			return true;
		}

		/// <summary>
		/// 로/으로, 단어에 '으로'를 붙이면 안되는 경우를 고려
		/// </summary>
		public static string B(string source)
		{
			if (string.IsNullOrEmpty(source))
			{
				return string.Empty;
			}

			var targetChar = source[source.Length - 1];
			int cho, joong, jong;
			if (!B(targetChar, out cho, out joong, out jong))
			{
				return Localizer.Translate("로");
			}

			// A final index of 0 or equal to apc (8) takes 로; e.g. hangulFirst + 8 gives jong 8
			// and so 로.
			if (jong == 0 || jong == apc)
			{
				return Localizer.Translate("로");
			}

			return Localizer.Translate("으로");
		}

		/// <summary>
		/// 이/가
		/// </summary>
		public static string C(string source)
		{
			if (string.IsNullOrEmpty(source))
			{
				return string.Empty;
			}

			var targetChar = source[source.Length - 1];
			int cho, joong, jong;
			if (!B(targetChar, out cho, out joong, out jong))
			{
				return Localizer.Translate("가");
			}

			if (jong == 0)
			{
				return Localizer.Translate("가");
			}

			return Localizer.Translate("이");
		}

		/// <summary>
		/// 을/를
		/// </summary>
		public static string D(string source)
		{
			if (string.IsNullOrEmpty(source))
			{
				return string.Empty;
			}

			var targetChar = source[source.Length - 1];
			int cho, joong, jong;
			if (!B(targetChar, out cho, out joong, out jong))
			{
				return Localizer.Translate("를");
			}

			if (jong == 0)
			{
				return Localizer.Translate("를");
			}

			return Localizer.Translate("을");
		}
	}
}
