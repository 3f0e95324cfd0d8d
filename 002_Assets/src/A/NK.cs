namespace A
{
    /// <summary>
    /// 출전하는 팀의 종류입니다.
    /// </summary>
    public enum NK
    {
        B,
        C
    }
}
