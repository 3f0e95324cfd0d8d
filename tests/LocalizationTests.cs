/*
 * Checks that Localizer and MR return Korean or English text for a key or a Korean source
 * sentence, and that text the data lacks falls back to the input or the given default. UseLanguage
 * must run before each group of look-ups, because the language is chosen by the saved setting and
 * cached in Localizer.dict.
 */
using System;
using System.IO;
using A;
using GameCore;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Localized text through the game's own look-ups (Localizer, MR) over the data that ships in
    // 002_Assets/src/Scripts/Resources/Common/<locale>C.json; the saved setting LANG_TYPE picks the language.
    public class LocalizationTests
    {
        static void UseLanguage(string lang)
        {
            string dir = AppContext.BaseDirectory;
            // Walks up from the test binaries' folder to the first parent that holds 002_Assets;
            // if none does, dir ends null and no data folder is added.
            while (dir != null && !Directory.Exists(Path.Combine(dir, "002_Assets")))
                dir = Path.GetDirectoryName(dir);
            if (dir != null)
            {
                string data = Path.Combine(dir, "002_Assets", "src", "Scripts", "Resources");
                // The Contains check adds the folder only once, however many tests call this.
                if (!Resources.Folders.Contains(data))
                    Resources.Folders.Insert(0, data);
            }
            PlayerPrefs.SetString("LANG_TYPE", lang);
            Localizer.dict = null; // the next look-up loads the language again
        }

        [Fact]
        public void ReadsATextByKeyInKoreanAndEnglish()
        {
            UseLanguage("ko");
            Assert.Equal("한국어", Localizer.GetString("LANGUAGE_NAME", null));

            UseLanguage("en");
            Assert.Equal("English", Localizer.GetString("LANGUAGE_NAME", null));
        }

        [Fact]
        public void TranslatesAKoreanSourceText()
        {
            UseLanguage("en");
            Assert.Equal("Not enough gold.", MR.B("골드가 부족합니다."));
            Assert.Equal("Not enough gems.", Localizer.Translate("보석이 부족합니다."));

            UseLanguage("ko");
            Assert.Equal("골드가 부족합니다.", MR.B("골드가 부족합니다."));
        }

        [Fact]
        public void ATextTheDataLacksComesBackAsAsked()
        {
            UseLanguage("en");
            // A sentence missing from the English data comes back unchanged, and a missing key
            // gives the second argument.
            Assert.Equal("없는 문장입니다.", MR.B("없는 문장입니다."));
            Assert.Equal("fallback", Localizer.GetString("NO_SUCH_KEY", "fallback"));
        }
    }
}
