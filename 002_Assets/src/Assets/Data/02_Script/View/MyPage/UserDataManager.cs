using UnityEngine;

// 사용자 정보 (MainDataManager.getUserData) 를 갱신할 때 쓰는 종류들
public class UserDataManager
{
    // setPlayer: 사용자 정보를 어떻게 갱신할지
    public enum PlayerInfoType
    {
        GetData,        // 서버에서 다시 받아온다
    }
}
