// 친구의 기지 정보 (FriendBaseCampDataMng.GetFriendUserBaseCampInfo 의 결과)
public class BaseCampResultVO
{
	public int BASE_CAMP_IDX;
}
