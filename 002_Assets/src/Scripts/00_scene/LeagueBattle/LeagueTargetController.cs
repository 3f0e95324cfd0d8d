/*
 * On start, names the opponent and loads their image for my, revenge and world league battles. It
 * then asks the nearest Table above the label to reposition.
 */
using UnityEngine;
using GameCore;

public class LeagueTargetController : MonoBehaviour {

	public UILabel userName;
	public UITexture userImage;

	// Use this for initialization
	void Start ()
	{
		A.EU battleMgr = MainDataManager.GetLeagueManager();

		if(battleMgr.B() == A.EU.BattleType.my_league || battleMgr.B() == A.EU.BattleType.revenge_league || battleMgr.B() == A.EU.BattleType.world_league) {
			A.ANB lt = MainDataManager.GetLeagueManager().gck();
			userName.text = Localizer.Translate("[ffc800]_USER_NAME_[-]님과 대전합니다!").Replace("_USER_NAME_", lt.USER_NAME);
			FQ.B(userImage, lt.IMG_URL, true);
		}

		Transform tr = userName.transform.parent;
		// Climbs at most five levels from the label's parent and stops at the first Table or at
		// the root.
		for (int i = 0; i <  5; i++) {
			Table table = tr.GetComponent<Table>();
			if (table != null) {
				table.repositionNow = true;
				break;
			} else {
				tr = tr.parent;
				if (tr == null) {
					break;
				}
			}
		}
	}
}
