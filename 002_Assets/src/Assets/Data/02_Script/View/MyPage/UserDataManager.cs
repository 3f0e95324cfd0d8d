using UnityEngine;

// 사용자 정보 (MainDataManager.getUserData) 를 갱신할 때 쓰는 종류들
public class UserDataManager
{
    // setPlayer: 사용자 정보를 어떻게 갱신할지
    public enum PlayerInfoType
    {
        GetData,        // 서버에서 다시 받아온다
    }

    // 사용자 정보의 어느 목록이 바뀌었는지 (리스너를 걸 때)
    public enum eLIST_TYPE
    {
        USER_THEME,     // 테마 진행
        USER_LEVEL,     // 계정 레벨
    }

    // RequestEntry: 서버에서 다시 받을 사용자 정보
    public enum RequestType
    {
        USER_INFO,      // 로그인 정보 (user_resource/user_info)
        VIP_AWARD,      // VIP 레벨이 올라 받은 보상: 재화 (user_resource/resource)
    }

    // 리스너를 걸 때 듣는 일 (A.MEB 가 알린다)
    public static class DataEvent
    {
        /// <summary>
        /// Readable names for MEB.WBB values; they must stay in step with those values.
        /// </summary>
        public const A.MEB.WBB USER_STAGE_INFO = A.MEB.WBB.D;   // 스테이지 기록 (stage/user_stage)
        public const A.MEB.WBB USER_THEME = A.MEB.WBB.G;        // 테마 진행 (theme/user_theme)
        public const A.MEB.WBB USER_LEVEL = A.MEB.WBB.H;        // 계정 레벨 (user_resource/user_account)
    }
    // 장비 (equip): 가진 골드 (장비 성장 화면 ItemUpgradeController 가 비용과 견준다)
    public int getGold()
    {
        // Reads the live value on every call and needs MainDataManager.instance to exist.
        return MainDataManager.instance.getUserInfo().GOLD;
    }
}
