namespace A
{
    /// <summary>
    /// 수식의 변수 이름으로 변수(TRB)를 찾습니다. 없으면 null.
    /// </summary>
    public delegate TRB URB(string name);
}
