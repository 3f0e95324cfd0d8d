namespace A
{
    /// <summary>
    /// 스킬 버튼 (SkillActivateHandler) 이 눌려 스킬을 쓸 때 부르는 함수입니다.
    /// </summary>
    public delegate void QRB();
}
