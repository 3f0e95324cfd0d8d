using System;

// The Last Stand 판의 장면 전환 창구. 이 게임에서는 MainDataManager 가 장면을 부르고,
// 방문할 사용자는 친구 관리자(MV)가 기억한다 (FriendSlotController.visitFriendLobby 와 같다).
public static class SceneManager
{
	// 방문할 사용자 (user_seq 를 문자열로)
	public static string nickname
	{
		get { return visitUser; }
		set
		{
			visitUser = value;
			MainDataManager.GetFriendManager().setTargetUser(Convert.ToInt64(value));
		}
	}

	private static string visitUser = string.Empty;

	public static void ChangeScene(string sceneName)
	{
		MainDataManager.LoadLevel(sceneName);
	}
}
