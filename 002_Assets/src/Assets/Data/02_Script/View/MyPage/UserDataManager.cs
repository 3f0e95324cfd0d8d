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
}
