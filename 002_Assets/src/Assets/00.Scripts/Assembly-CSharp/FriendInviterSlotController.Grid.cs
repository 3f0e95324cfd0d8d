using UnityEngine;

// FriendInviterSlotController 의 나머지 부분: 받은 친구 요청을 수락/거절해 슬롯을 끈 뒤, 남은 슬롯들을 목록 (부모 UIGrid) 에 다시 늘어놓는다
public partial class FriendInviterSlotController
{
	private void repositionGrid()
	{
		if (transform.parent == null)
		{
			return;
		}
		UIGrid grid = transform.parent.GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.Reposition();
		}
	}
}
