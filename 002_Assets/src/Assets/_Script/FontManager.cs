using UnityEngine;

// 언어에 맞는 글꼴을 화면의 글꼴들(UIFont)에 넣는다. 글꼴은 Resources 의 "Font/<언어>" (없으면 빈 글꼴).
public static class FontManager {
    public static Font currentFont;
    public static string currentLang;

    public static void setFonts() {
        string lang = A.MR.B();
        if (currentFont == null || currentLang != lang) {
            currentFont = Resources.Load("Font/" + lang, typeof(Font)) as Font;
            if (currentFont == null) {
                currentFont = new Font();
                currentFont.name = lang;
            }
            currentLang = lang;
        }
        foreach (UIFont font in Object.FindObjectsOfType<UIFont>()) {
            font.dynamicFont = currentFont;
        }
    }
}
