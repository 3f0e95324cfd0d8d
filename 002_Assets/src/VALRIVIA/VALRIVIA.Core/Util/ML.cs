namespace A
{
	// 필살기 (VTB.D) 연출을 보여 주는 전투: 팀 (UN) 의 유닛이 필살기를 쓸 때 SM 이 부른다
	public interface ML : GI
	{
		void O(UN team, EH skill);
	}
}
