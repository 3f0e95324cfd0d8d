// 장비 표 (StageManager 가 받은 "item_list") 에서 장비를 찾아 넘겨준다.
public class ItemDataManager
{
	public delegate void _getItemHandler(Item item);
	public delegate void _updateHandler();

	public void GetItemInfoById(int itemIdx, _getItemHandler handler) {
		handler(MainDataManager.GetStageManager().ghb(itemIdx));
	}
}
