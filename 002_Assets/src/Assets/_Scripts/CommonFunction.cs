using UnityEngine;

// 화면들이 함께 쓰는 도구
public static class CommonFunction
{
	// grid 아래의 버튼들 (터치를 받는 콜라이더) 을 켜거나 끈다: 목록을 받는 동안 누르지 못하게 한다.
	public static void setEnableButtons(UIGrid grid, bool enable)
	{
		if (grid == null)
			return;
		foreach (Collider collider in grid.GetComponentsInChildren<Collider>(true))
			collider.enabled = enable;
	}
}
