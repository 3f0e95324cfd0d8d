using UnityEngine;
using A;

public partial class TutorialWaitWithAutoBurstFull : MonoBehaviour {
    // 이 튜토리얼이 지켜보는 우리 편 팀 (BattleScript.ftc)
    private KO team;
}
