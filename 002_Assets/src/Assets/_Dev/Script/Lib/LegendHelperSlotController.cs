/*
 * Shows one legend unit slot that can be picked as a helper. setLegendId fills the labels, job
 * icon and a fresh portrait, and shows the used overlay when USE_YN is Y. While the unit is used,
 * Update shows the time left until RESET_AT; once it runs out, Update drops the data and asks the
 * parent to reload. Selecting toggles the slot and tells the parent to select or release the
 * legend, while used slots stay unselected.
 */
using A;
using System;
using UnityEngine;

public class LegendHelperSlotController : MonoBehaviour
{

	public UILabel LvNameLabel;
	public UISprite JobIcon;
	public UILabel JobLabel;
	public GameObject UnitLayer;
	public GameObject SelectedLayer;

	public GameObject UsedLayer;
	public UILabel RemainLabel;

	//Data
	LegendInfo lu;
	bool selected;

	private void Start()
	{
		UICheckbox uic = this.gameObject.GetComponent<UICheckbox>();
		uic.radioButtonRoot = this.gameObject.transform.parent.parent;
	}

	private void OnEnable()
	{
		setSelected(false);
	}

	private void Update()
	{
		if (lu != null)
		{
			if (lu.USE_YN == "Y")
			{
				TimeSpan ts = OR.gbu(lu.RESET_AT);
				string resultStr = string.Empty;
				// Only the largest non-zero unit is shown: 1 h 30 min reads as 1 hour, and 0 h 5
				// min as 5 minutes.
				if (ts.Hours > 0)
				{
					resultStr = GameCore.Localizer.Translate("_HOURS_시간 남음").Replace("_HOURS_", ts.Hours.ToString());
				}
				else if (ts.Minutes > 0)
				{
					resultStr = GameCore.Localizer.Translate("_MINS_분 남음").Replace("_MINS_", ts.Minutes.ToString());
				}
				else if (ts.Seconds > 0)
				{
					resultStr = GameCore.Localizer.Translate("_SEC_초 남음").Replace("_SEC_", ts.Seconds.ToString());
				}
				else {
					// Clearing lu stops the countdown until setLegendId is called again.
					lu = null;
					this.gameObject.transform.parent.SendMessage("LoadLegendUnit");
				}
				if (resultStr != null)
				{
					RemainLabel.text = resultStr;
				}
			}
		}
	}


	public void setLegendId(LegendInfo lu)
	{
		this.lu = lu;
		UnitInfo ui = MainDataManager.instance.GetLegendUnitById(lu.LEGEND_ID);
		LvNameLabel.text = "LV30 [FFFFFF]" + ui.HERO_NAME + "[-]";
		A.KR.B(JobIcon, ui.JOB_TYPE);
		JobLabel.text = ui.JOB_NAME;
		ZH.NGUITools.DestroyChildren(UnitLayer);
		HeroPortraitController hpc = UIManager.setCharSprite(ui, UnitLayer, true);

		UsedLayer.SetActive(lu.USE_YN == "Y");
	}

	private void selectMember()
	{
		if (lu.USE_YN == "Y")
		{
			setSelected(false);
			return;
		}

		if (selected)
		{
			this.gameObject.transform.parent.SendMessage("releaseLegend");
		}
		else {
			this.gameObject.transform.parent.SendMessage("selectLegend");
		}
		setSelected(!selected);
	}

	public void setSelected(bool selected)
	{
		this.selected = selected;
		SelectedLayer.SetActive(selected);
	}

}
