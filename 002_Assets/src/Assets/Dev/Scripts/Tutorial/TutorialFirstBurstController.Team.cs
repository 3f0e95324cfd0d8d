using UnityEngine;
using A;

public partial class TutorialFirstBurstController : MonoBehaviour {
    // 이 튜토리얼이 지켜보는 우리 편 팀 (BattleScript.ftc)
    private KO team;

    // 우리 편 팀의 필살 게이지를 가득 채운다 (TutorialFirstRuneController 와 같이)
    private void fullBurst() {
        BattleScript.instance.ftc().gak();
    }
}
