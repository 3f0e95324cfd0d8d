namespace A
{
    /// <summary>
    /// 플레이어가 하는 액션의 종류입니다. XM 이 방향(dir)을 더해 actionId 로 보냅니다.
    /// </summary>
    public enum WM
    {
    }
}
