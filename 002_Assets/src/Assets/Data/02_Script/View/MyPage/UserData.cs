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

    // 영웅 수와 팀 전투력 (UnitCountController 가 MainDataManager.UserInstance 로 부른다): 영웅 가방의 칸 수, 나의 팀 전투력
    // (user_resource/get_team_power, 0 이면 나의 것), 공격 팀의 전투력 합, 정보가 바뀔 때 (A.MEB 가 알린다)
    public int UNIT_COUNT
    {
        get { return getUserInfo().UNIT_COUNT; }
    }

    public UserData getUserData()
    {
        return this;
    }

    public void GetAccountValue(long targetUserSeq, Action<VLB> callback)
    {
        MainDataManager.GetEquipCharManager().C(targetUserSeq, callback);
    }

    public int getTeamPower()
    {
        return MainDataManager.GetEquipCharManager().god();
    }

    public void AddEventHandler(MEB.WBB type, UnityEngine.GameObject owner, MEB.YBB callback)
    {
        MainDataManager.instance.addEventListener(type, owner, callback);
    }

    public void AddEventHandler(TBB.HZ trigger, UnityEngine.GameObject owner, TBB.IZ callback)
    {
        MainDataManager.instance.addListener(trigger, owner, callback);
    }
}
