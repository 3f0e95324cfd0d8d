namespace A
{
    /// <summary>
    /// 수식 안의 변수 하나의 값.
    /// </summary>
    public delegate float ResolverFunc();
}
