namespace A
{
    /// <summary>
    /// 변수 이름으로 그 값을 주는 함수를 찾습니다 (없으면 null).
    /// </summary>
    public delegate ResolverFunc Resolver(string name);
}
