using System;
using System.Text;

// 글자 다루기.
public static class MathLib {
	// base64 의 UTF-8 글자를 푼다. 글꼴에 없는 글자 (BMP 밖의 글자, 예: 이모지) 는 replacement 로 바꾼다.
	// base64 가 아니면 받은 그대로 돌려준다.
	public static string Base64Decode(string encoded, string replacement) {
		string decoded;
		try {
			decoded = Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
		} catch (FormatException) {
			return encoded;
		}
		StringBuilder sb = new StringBuilder(decoded.Length);
		for (int i = 0; i < decoded.Length; i++) {
			if (char.IsHighSurrogate(decoded[i]) && i + 1 < decoded.Length && char.IsLowSurrogate(decoded[i + 1])) {
				sb.Append(replacement);
				i++;
			} else {
				sb.Append(decoded[i]);
			}
		}
		return sb.ToString();
	}
}
