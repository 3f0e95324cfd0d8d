namespace CT {
	// 드롭 표 ("drop_list") 의 한 줄: 아이템이 떨어지는 스테이지와 그 등급
	public class DropInfo {
		public int STAGE_SEQ;
		public int GRADE;
	}
}
