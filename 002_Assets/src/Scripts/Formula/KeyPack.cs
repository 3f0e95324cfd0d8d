namespace A
{
    /// <summary>
    /// 명령어의 왼쪽 (값을 받는 곳).
    /// </summary>
    public delegate void KeyPack(float value);
}
