namespace A
{
    /// <summary>
    /// 인자 없는 알림(스킬 자동 사용 설정이 바뀜, 프리셋이 바뀜 등).
    /// </summary>
    public delegate void ORB();
}
