namespace A
{
    /// <summary>
    /// 이동하며 공격할 때 타격 순간에 부르는 함수입니다.
    /// </summary>
    public delegate void PRB();
}
