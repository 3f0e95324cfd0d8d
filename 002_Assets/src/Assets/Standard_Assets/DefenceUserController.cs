/*
 * At Start, it shows the defending user's image from the league manager's URL for any battle type
 * other than stage, and hides this object for stage battles.
 */
using UnityEngine;
using A;

public class DefenceUserController : MonoBehaviour {

	/// <summary>
	/// 防守怪物形象控制组件
	/// </summary>
	public UITexture userImage;
	/// <summary>
	/// 战斗数据库管理
	/// </summary>
	EU battleDataMgr;

	void Start() {
		battleDataMgr = MainDataManager.GetLeagueManager();
		setDefenceUserImg();
	}

	/// <summary>
	/// 显示防守方的用户形象
	/// </summary>
	public void setDefenceUserImg()
	{
		if (battleDataMgr.B() != EU.BattleType.stage) {
			string fullImgurl = battleDataMgr.gcp();
			
 			FQ.B(userImage, fullImgurl, true);
		} else {
			gameObject.SetActive(false);
		}
	}
}
