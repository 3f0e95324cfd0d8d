using UnityEngine;

// 영웅의 초상: UIManager.setCharSprite 가 유닛 레이어에 만들어 돌려준다.
public class HeroPortraitController : MonoBehaviour
{
}
