// 내가 들어간 파티. partyInfo.seq 는 파티의 번호 (파티 채팅의 채널).
public class Party
{
	public class PartyInfo
	{
		public long seq;
	}

	public PartyInfo partyInfo = new PartyInfo();
}
