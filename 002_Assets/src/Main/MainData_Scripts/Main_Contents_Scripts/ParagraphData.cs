using System.Collections.Generic;
using GameCore;

// 화면의 글들: guid 로 찾는다. 받은 글이 없는 guid 는 기본 글을 지금 언어로 번역한 것 (Localizer.Translate).
public class ParagraphData
{
	private Dictionary<string, string> paragraphs = new Dictionary<string, string>();

	public void SetParagraphs(Dictionary<string, string> byGuid) {
		paragraphs = byGuid ?? new Dictionary<string, string>();
	}

	public string GetParagraphByGuid(string guid, string defaultText) {
		string text;
		if (guid != null && paragraphs.TryGetValue(guid, out text) && !string.IsNullOrEmpty(text)) {
			return text;
		}
		return Localizer.Translate(defaultText);
	}
}
