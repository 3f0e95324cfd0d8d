namespace A
{
	/// <summary>
	/// LINE SDK 응답의 상태 코드 (XC.status). 0 은 성공.
	/// I: 서비스 점검, J: 새 버전, H·Q·R: 초기화 문제 (재시작), P·E: 알리지 않고 넘어가는 것.
	/// 값은 선언 순서 (B 가 1).
	/// </summary>
	public enum AD
	{
		B = 1,
		C,
		D,
		E,
		F,
		G,
		H,
		I,
		J,
		K,
		L,
		M,
		N,
		O,
		P,
		Q,
		R,
	}
}
