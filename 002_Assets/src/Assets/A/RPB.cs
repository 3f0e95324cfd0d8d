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
	}
}
