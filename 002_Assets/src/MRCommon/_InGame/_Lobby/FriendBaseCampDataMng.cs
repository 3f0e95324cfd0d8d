using System;

// 친구 로비에 보여 줄 친구의 기지 정보를 서버에서 받아 온다
public class FriendBaseCampDataMng
{
	// 친구(fuid)의 기지 정보를 묻는다
	public void GetFriendUserBaseCampInfo(long fuid, Action<BaseCampResultVO> callback)
	{
		A.QP request = new A.QP("base_camp/friend_base_camp");
		request.B("fuid", fuid);
		request.C<BaseCampResultVO>(callback, null);
	}
}
