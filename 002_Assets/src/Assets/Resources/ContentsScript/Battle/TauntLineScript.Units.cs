// 도발의 선이 잇는 두 유닛 (B 가 정한다): aip 는 선의 처음 (src), aiq 는 끝 (tgt).
// 둘 중 하나가 죽거나 사라지면 선도 사라진다 (Update).
public sealed partial class TauntLineScript
{
	private A.SM aip;
	private A.SM aiq;
}
