// 친구 로비: 찾아간 친구 (친구 관리자 A.MV 의 setTargetUser 로 고른 유저)
public class FriendUserDataMng
{
	// 찾아간 친구의 유저 번호 (없으면 0)
	public long Fuid
	{
		get { return MainDataManager.GetFriendManager().gdy(); }
	}
}
