using System;

// 친구 로비에 보여 줄 친구의 기지 정보를 서버에서 받아 온다
public class FriendBaseCampDataMng
{
	// 친구(fuid)의 기지 정보를 묻는다 (다른 유저의 기지: BaseCampManager.RequestBaseCamp 와 같은 요청)
	public void GetFriendUserBaseCampInfo(long fuid, Action<BaseCampResultVO> callback)
	{
		A.QP request = new A.QP("basecamp/get_basecamp");
		request.B("target_user_seq", fuid);
		request.C<BaseCampResultVO>(callback, null);
	}
}
