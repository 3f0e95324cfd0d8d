/*
 * Drives one helper slot in a selection list. setUnit stores a UnitInfo and fills the slot's
 * labels, rank slider, frame, job icon, owner picture and head sprite. For the SIDEKICK type it
 * also shows a gold cost. Slots form a radio group through their UICheckbox, which Start roots at
 * the grandparent transform. A click hands the slot to the handler set by addEventHandler, but
 * only when the unit's HELP_ABLE value marked it usable.
 */
using A;
using UnityEngine;

public class HelperSlotController : MonoBehaviour
{

	// Use this for initialization
	private void Start()
	{
		UICheckbox uic = this.gameObject.GetComponent<UICheckbox>();
		// Every slot under the same grandparent shares this root, so NGUI unchecks the others when
		// one is checked.
		uic.radioButtonRoot = this.gameObject.transform.parent.parent;

	}

	public delegate void _eventHandler(HelperSlotController msc);
	public UILabel levelLabel;
	public UILabel nameLabel;

	public GameObject rank;
	public GameObject jobIcon;
	public UILabel jobLabel;

	public UISprite helperUnitHeadSprite;
	public UITexture userImage;
	public UILabel helperNameLabel;
	public UILabel helperAccountLvLabel;
	public UISprite frameSprite;

	public GameObject availableLayer;
	public GameObject disableLayer;
	public UILabel remainLabel;
	public GameObject awakenLayer;
	public GameObject SelectedLayer;

	public GameObject CostObject;
	public UILabel CostGoldLabel;

	private string positionIndex = string.Empty;

	public UnitInfo myUnit;

	/// <summary>
	/// Set by addEventHandler and called unguarded by selectMember, so it has to be registered
	/// before a usable slot is clicked.
	/// </summary>
	private _eventHandler eh = null;

	/// <summary>
	/// True only when the last setUnitInfo found HELP_ABLE other than 0; selectMember ignores
	/// clicks while it is false.
	/// </summary>
	private bool helpful;

	public void setUnit(UnitInfo unit, string type)
	{

		myUnit = unit;
		setUnitInfo();
		setHelperInfo();
		setUnitHead();

		switch (type)
		{
			case "SIDEKICK":
				if (this.CostGoldLabel != null)
				{
					this.CostGoldLabel.text = MainDataManager.GetStageManager().cjf.sidekickUseGold.ToString();
				}
				if (this.CostObject != null)
				{
					this.CostObject.SetActive(true);
				}
				break;
			default:
				if (this.CostObject != null)
				{
					this.CostObject.SetActive(false);
				}
				break;
		}
	}

	public void setUnitUpdated(UnitInfo unit)
	{
		myUnit = unit;
		setLevel(myUnit.LEVEL, true);
	}


	public void setUnitInfo()
	{

		UnitInfo helper = myUnit;
		if (helper != null)
		{
			setJob();
			setUnitName();
			setLevel(helper.LEVEL, false);
			setRankValue();
			setJobIcon();

			string isAble = helper.HELP_ABLE.ToString();
			if (isAble.Equals("0"))
			{
				availableLayer.SetActive(false);
				disableLayer.SetActive(true);
				helpful = false;

				
				// Removing the checkbox takes the slot out of the radio group and makes click()
				// stop forwarding, so an unavailable helper cannot be picked.
				Destroy (gameObject.GetComponent<UICheckbox>());

				setRemainLabel();
			}
			else {
				availableLayer.SetActive(true);
				disableLayer.SetActive(false);

				helpful = true;
			}

		}

	}


	private void setRemainLabel()
	{
	}

	public string form(int f)
	{
		if (f < 10)
		{
			return "0" + f;
		}
		else {
			return f + string.Empty;
		}
	}

	private void setHelperInfo()
	{
		FQ.B(userImage, myUnit.IMG_URL, true);

		if (helperNameLabel != null)
		{
			helperNameLabel.text = myUnit.USER_NAME;
		}
		helperAccountLvLabel.text = "Lv" + myUnit.ACCOUNT_LV;
	}


	public void setUnitHead()
	{
		if (helperUnitHeadSprite != null)
		{
			helperUnitHeadSprite.spriteName = myUnit.SPRITE_NAME;
		}
	}

	public void setJob()
	{
		if (jobLabel != null)
		{
			if (myUnit != null)
			{
				jobLabel.text = myUnit.JOB_NAME;
			}
		}
	}

	public void setUnitName()
	{
		if (nameLabel != null)
		{
			if (myUnit != null)
			{
				nameLabel.text = myUnit.HERO_NAME;
			}
		}

	}

	public void setLevel(int level, bool ani)
	{
		// Builds NGUI colour markup: level 12 gives "LV12 [FFFFFF]" followed by the hero name and
		// "[-]", drawing the name in white; the ani flag is not read.
		levelLabel.text = "LV" + level + " [FFFFFF]" + myUnit.HERO_NAME + "[-]";

	}

	private void setRankValue()
	{
		if (rank != null)
		{
			if (myUnit != null)
			{
				// RANK is scaled against 7, so rank 7 fills the slider and rank 3 sets about 0.43.
				rank.GetComponent<UISlider>().sliderValue = myUnit.RANK / 7.0f;
				UIManager.setCharGrade(rank.GetComponent<UISlider>(), myUnit);
				UIManager.setFrame(frameSprite, myUnit);
			}
		}
	}

	private void setJobIcon()
	{
		if (jobIcon != null)
		{
			if (myUnit != null)
			{
				int jobType = myUnit.JOB_TYPE;
				UISprite jobIconSprite = jobIcon.GetComponent<UISprite>();
				A.KR.B(jobIconSprite, jobType);
			}
		}
	}

	public UnitInfo getMyUnit()
	{
		// Without a unit, returns a placeholder UnitInfo that carries only the slot's POSITION,
		// parsed from positionIndex.
		if (myUnit == null)
		{
			return new UnitInfo()
			{
				POSITION = System.Convert.ToInt32(positionIndex)
			};
		}
		return myUnit;
	}

	public void OnActivate()
	{

	}

	public void click()
	{
		UICheckbox uic = this.gameObject.GetComponent<UICheckbox>();
		if (uic != null)
		{
			selectMember();
		}
	}

	public void selectMember()
	{
		if (!helpful)
		{
			return;
		}

		eh(this);
	}

	public void addEventHandler(_eventHandler eventHandler)
	{
		eh = (_eventHandler)eventHandler;
	}

	public void setBtnName()
	{
		SelectedLayer.SetActive(this.gameObject.GetComponent<UICheckbox>().isChecked);
	}


	//강제로 param값으로 초기화 하지마!! 
	public void setSelected(bool selected)
	{
		this.gameObject.GetComponent<UICheckbox>().isChecked = selected;
		SelectedLayer.SetActive(selected);
	}

	public void checkOff()
	{
		if (this.gameObject.GetComponent<UICheckbox>() != null)
		{
			this.gameObject.GetComponent<UICheckbox>().isChecked = false;

			setBtnName();
		}
	}
}
