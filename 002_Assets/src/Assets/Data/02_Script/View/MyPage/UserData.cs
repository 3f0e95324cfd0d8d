using System;
using A;

// 나의 사용자 정보 (MainDataManager.getUserData): 유저 번호, 업적 보상 받기, 서버에서 다시 받기. A.MEB 가 가진 것을 부른다.
public class UserData
{
    public long USER_SEQ
    {
        get
        {
            UserAccount account = MainDataManager.GetEquipCharManager().gmn();
            return account == null ? 0L : account.USER_SEQ;
        }
    }

    // 업적 (user_achiev_seq) 의 보상을 받는다 (achievement/reward)
    public void getAchievReward(long userAchievSeq, Action<VLB> callback)
    {
        MainDataManager.GetEquipCharManager().B(userAchievSeq, callback);
    }

    // GetData: 사용자 정보와 재화를 서버에서 다시 받아온다
    public void setPlayer(UserDataManager.PlayerInfoType type)
    {
        if (type == UserDataManager.PlayerInfoType.GetData)
        {
            MainDataManager.GetEquipCharManager().G();
            MainDataManager.GetEquipCharManager().D();
        }
    }

    // 나의 기본 정보 (유저 번호, 이름...): A.MEB 가 가진 계정
    public UserAccount getUserBaseInfo()
    {
        return MainDataManager.GetEquipCharManager().gmn();
    }

    // 리뷰를 쓴 보상을 받는다 (tutorial/review_reward)
    public void getReviewReward(Action<VLB> callback)
    {
        MainDataManager.GetEquipCharManager().E(callback);
    }

    // 사용자 정보 (재화, 쉴드, 서버 시각…)
    public UserInfo getUserInfo()
    {
        return MainDataManager.GetEquipCharManager().gmp();
    }

    // 계정 포인트 (영웅을 바꿔 모은다): 사용자 정보 (재화) 의 A_PT
    public int A_PT
    {
        get { return getUserInfo().A_PT; }
    }

    // 사용자가 고른 언어 (ja, en, ko, zh-TW, th)
    public string LANG_TYPE
    {
        get { return LoginInfo(delegate(UserLoginInfo info) { return info.LANG_TYPE; }); }
    }

    // 사용자의 이름과 사진 (로그인 정보)
    public string USER_NAME
    {
        get { return LoginInfo(delegate(UserLoginInfo info) { return info.USER_NAME; }); }
    }

    public string IMG_URL
    {
        get { return LoginInfo(delegate(UserLoginInfo info) { return info.IMG_URL; }); }
    }

    private static string LoginInfo(Func<UserLoginInfo, string> field)
    {
        UserLoginInfo info = MainDataManager.GetEquipCharManager().gmq();
        return info == null ? string.Empty : field(info);
    }
}
