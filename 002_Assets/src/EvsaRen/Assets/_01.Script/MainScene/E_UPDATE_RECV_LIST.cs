/// <summary>
/// 서버에서 다시 받아올 정보의 종류 (MainDataManager.insertUpdateRecvList 로 목록에 넣는다).
/// </summary>
public enum E_UPDATE_RECV_LIST
{
    TOPMenu,        // 상단 메뉴 (골드, 보석)
}
