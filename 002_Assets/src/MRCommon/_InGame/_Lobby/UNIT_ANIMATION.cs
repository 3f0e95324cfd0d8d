// 로비 맵에서 걸어 다니는 영웅(UnitPiece)의 애니메이션
public enum UNIT_ANIMATION
{
	IDLE,
	WALK
}
