/*
 * Runs the hero bag extension popup. Start fills the fixed texts with the configured extension
 * size. OnEnable refreshes the gem cost and the current/maximum unit count each time the popup
 * opens. extendHeroInventory checks the gem balance through JR.B, then calls the equip manager
 * with _extendHeroInventory as callback, which stores the next cost, shows a toast and closes the
 * popup.
 */
using A;
using UnityEngine;
using UserProfile = A.UserInfo;
using RestResult = A.VLB;

public class HeroInventoryExtendController : MonoBehaviour
{

	// Use this for initialization
	private void Start()
	{
		descLabel.text = GameCore.Localizer.Translate("영웅 가방 __CNT__칸을 확장하시겠습니까?").Replace("__CNT__", MainDataManager.instance.INGAME_CONTENTS.heroBagExtendCount.ToString());
		extendLabel.text = string.Format("x{0}", MainDataManager.instance.INGAME_CONTENTS.heroBagExtendCount);
	}

	private void OnEnable()
	{
		UserProfile us = MainDataManager.GetEquipCharManager().gmp();

		int gem = us.HERO_BAG_EXTEND_COST;
		// n0 adds group separators and no decimals, so 12000 shows as 12,000 under an English
		// culture.
		extendGemLabel.text = string.Format("{0:n0}", gem);
		bagCountLabel.text = GameCore.Localizer.Translate("(현재 _COUNT_/최대 _COUNTMAX_)")
		  .Replace("_COUNT_", us.UNIT_COUNT.ToString())
		  .Replace("_COUNTMAX_", MainDataManager.instance.INGAME_CONTENTS.heroBagMaxCount.ToString());
	}

	public UILabel extendGemLabel;
	public UILabel descLabel;
	public GameObject[] checkLayers;

	public UILabel extendLabel;
	public UILabel bagCountLabel;

	public void extendHeroInventory()
	{
		UserProfile us = MainDataManager.GetEquipCharManager().gmp();
		int gem = us.HERO_BAG_EXTEND_COST;

		if (!JR.B("GEM", gem))
		{
			MainViewController.ToastAlert(GameCore.Localizer.Translate(JR.B("GEM")));
		}
		else {

			MainDataManager.GetEquipCharManager().C(new MEB.ZBB(_extendHeroInventory));
		}
	}

	private void _extendHeroInventory(RestResult rest)
	{
		// The response's RESULT_CODE is stored as the next extension cost; safeInt turns
		// unparseable text into 0.
		MainDataManager.GetEquipCharManager().gmp().HERO_BAG_EXTEND_COST = safeInt(rest.RESULT_CODE);

		MainViewController.ToastAlert(GameCore.Localizer.Translate("영웅 가방을 _EXTEND_CNT_칸 확장하였습니다.").Replace("_EXTEND_CNT_", MainDataManager.instance.INGAME_CONTENTS.heroBagExtendCount.ToString()));

		_closePop();

	}

	private int safeInt(string value)
	{
		int rtn = 0;
		bool result = int.TryParse(value, out rtn);
		return rtn;

	}

	private void _closePop()
	{
		foreach (GameObject o in checkLayers)
		{
			o.SetActive(false);
		}
		this.gameObject.SetActive(false);
	}

	private void _closeThisPop()
	{
		this.gameObject.SetActive(false);
	}
}
