// 영웅의 장비 자리 화면 (UnitEquipInfoController) 이 MainDataManager.AddEventListener 로 듣는 일: A.TBB 가 알리는 것
public class MainEvent
{
	// 아이템이 바뀜, 장신구가 바뀜, 제작 (레시피) 이 끝남
	public static readonly MainEvent UPDATE_USER_ITEM = new MainEvent(A.TBB.HZ.H);
	public static readonly MainEvent UPDATE_USER_EQUIP = new MainEvent(A.TBB.HZ.N);
	public static readonly MainEvent UPDATE_RECIPE = new MainEvent(A.TBB.HZ.O);

	public readonly A.TBB.HZ trigger;

	private MainEvent(A.TBB.HZ trigger)
	{
		this.trigger = trigger;
	}
}
