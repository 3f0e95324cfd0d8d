namespace CT {
	// 보스 드롭 표 ("boss_drop_list") 의 한 줄: 아이템을 주는 보스 스테이지
	public class StageBossDrop {
		public int STAGE;
	}
}
