namespace A
{
	public sealed class UserBaseCamp : BLB
	{
		public UserBaseCamp()
		{
		}

		public bool IS_DEFAULT_INSTALLED
		{
			get {
				// For the empty record (USER_SEQ 0 or less), both flags are false whatever
				// DEFAULT_YN and STATUS say.
				if ( this.USER_SEQ > 0L ) {
					return this.DEFAULT_YN == "Y" && this.STATUS == "INSTALLED";
				}
				return false;
			}
		}

		public bool IS_NON_DEFAULT
		{
			get {
				if ( this.USER_SEQ > 0L ) {
					return this.DEFAULT_YN != "Y";
				}
				return false;
			}
		}

		public long USER_BASE_CAMP_SEQ;
		public long USER_SEQ;
		public int BASE_CAMP_IDX;
		public int LEVEL;
		public int INSTALL_COST;
		public int ACTIVATE_COST;
		public int ADD_POINT_COST;
		public string STATUS = string.Empty;
		public string DEFAULT_YN = "N";

		// 캠프가 설치되어 있는가
		public bool IS_BUILD
		{
			get { return this.STATUS == "INSTALLED"; }
		}
		public bool IS_NEW;

		// 테마를 깨서 쓸 수 있게 된 베이스캠프 (STATUS "ENABLE")
		public bool IS_ENABLE
		{
			get { return this.STATUS == "ENABLE"; }
		}

		// 받은 베이스캠프가 없다 (유저가 없는 빈 정보)
		public bool IsNullData
		{
			get { return this.USER_SEQ <= 0L; }
		}
		// 유저의 베이스캠프 가운데 그 번호의 것, 없으면 지금 베이스캠프 (스테이지 정보의 캠프 칸)
		public static UserBaseCamp getBaseCampInfo(int baseCampIdx)
		{
			// When no listed camp has that number, the current camp comes back instead, so a
			// missing number is not signalled.
			foreach (UserBaseCamp camp in MainDataManager.GetUnionSkillManager().GetBaseCampList())
			{
				if (camp.BASE_CAMP_IDX == baseCampIdx)
				{
					return camp;
				}
			}
			return MainDataManager.GetUnionSkillManager().GetMyBaseCamp();
		}
		// 캠프 화면의 목록에서 이 캠프의 칸 (BaseCampListController 가 BASE_CAMP_<번호> 로 만든다), 화면이 닫혀 있으면 null
		public UnityEngine.GameObject getObject()
		{
			return UnityEngine.GameObject.Find("BASE_CAMP_" + this.BASE_CAMP_IDX);
		}
		// 베이스캠프 표의 설명 (이 캠프의 레벨로)
		public string getDescription()
		{
			LMB info = MainDataManager.GetBaseCampDataMng().GetBaseCampVO(this.BASE_CAMP_IDX);
			// Empty when the camp table has no row for this camp.
			return info == null ? string.Empty : info.B(this.LEVEL);
		}
	}
}
