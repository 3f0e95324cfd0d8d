using UnityEngine;

// 아직 손보지 않은 곳을 개발 로그에 남긴다
public static class TODO {
	
	public static void B(string where)
	{
		Debug.LogWarning("TODO: " + where);
	}
}
