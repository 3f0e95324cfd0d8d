namespace A
{
    /// <summary>
    /// 이름으로 값을 받는 곳을 찾습니다 (없으면 null).
    /// </summary>
    public delegate KeyPack Declare(string name);
}
