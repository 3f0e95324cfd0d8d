namespace A
{
    /// <summary>
    /// 대입문의 대상 이름으로 값을 쓸 곳(RRB)을 찾습니다. 없으면 null.
    /// </summary>
    public delegate RRB SRB(string name);
}
