/*
 * Fills twenty labels with a unit's base attributes and its S_ stats. It also resets the scroll
 * position of a UIDraggablePanel on the same object on an enable that follows
 * set_is_reposition(true).
 */
using UnityEngine;

public class StatInfoController : MonoBehaviour
{
	public UILabel StrengthLabel;

	public UILabel StaminaLabel;

	public UILabel IntelligenceLabel;

	public UILabel AgilityLabel;

	public UILabel HP_LABEL;

	public UILabel PHYSICAL_ATTACK_LABEL;

	public UILabel MAGIC_ATTACK_LABEL;

	public UILabel PHYSICAL_DEFENCE_LABEL;

	public UILabel MAGIC_DEFENSE_LABEL;

	public UILabel HEALLING_POWER_LABEL;

	public UILabel CRITICAL_RATE_LABEL;

	public UILabel ATTACK_SPEED_LABEL;

	public UILabel ATTACK_RATE_LABEL;

	public UILabel DODGE_RATE_LABEL;

	public UILabel PHYSICAL_PENETRATION_LABEL;

	public UILabel MAGIC_PENETRATION_LABEL;

	public UILabel DAMAGE_REDUCED_LABEL;

	public UILabel SKILL_SPEED_LABEL;

	public UILabel REGISTCC_LABEL;

	public UILabel REGISTDISEASE_LABEL;

	/// <summary>
	/// One-shot flag that is cleared when read, so later enables keep the scroll position until
	/// set_is_reposition(true) is called again.
	/// </summary>
	private bool is_reposition = true;

	private UIDraggablePanel dragPanel;

	/// <summary>
	/// Unity calls OnEnable before Start on first activation, so on the first enable dragPanel is
	/// still null: the reset is skipped but the flag is cleared.
	/// </summary>
	private void Start()
	{
		this.dragPanel = base.gameObject.GetComponent<UIDraggablePanel>();
	}

	private void OnEnable()
	{
		if (this.is_reposition)
		{
			this.is_reposition = false;
			if (this.dragPanel != null)
			{
				this.dragPanel.ResetPosition();
			}
		}
	}

	public void set_is_reposition(bool is_reposition)
	{
		this.is_reposition = is_reposition;
	}

	/// <summary>
	/// Each label shows the value's default ToString; unit and every label must be non-null.
	/// </summary>
	public void setUnit(UnitInfo unit)
	{
		this.StrengthLabel.text = unit.STRENGTH.ToString();
		this.StaminaLabel.text = unit.STAMINA.ToString();
		this.IntelligenceLabel.text = unit.INTELLIGENCE.ToString();
		this.AgilityLabel.text = unit.AGILITY.ToString();
		this.HP_LABEL.text = unit.S_HP.ToString();
		this.PHYSICAL_ATTACK_LABEL.text = unit.S_PATT.ToString();
		this.MAGIC_ATTACK_LABEL.text = unit.S_MATT.ToString();
		this.PHYSICAL_DEFENCE_LABEL.text = unit.S_PDEF.ToString();
		this.MAGIC_DEFENSE_LABEL.text = unit.S_MDEF.ToString();
		this.HEALLING_POWER_LABEL.text = unit.S_HEAL_POWER.ToString();
		this.CRITICAL_RATE_LABEL.text = unit.S_CRI_POWER.ToString();
		this.ATTACK_SPEED_LABEL.text = unit.S_ATT_SPEED.ToString();
		this.ATTACK_RATE_LABEL.text = unit.S_HITRATE_POWER.ToString();
		this.DODGE_RATE_LABEL.text = unit.S_DODGE_POWER.ToString();
		this.PHYSICAL_PENETRATION_LABEL.text = unit.S_P_PENETRATION.ToString();
		this.MAGIC_PENETRATION_LABEL.text = unit.S_M_PENETRATION.ToString();
		this.DAMAGE_REDUCED_LABEL.text = unit.S_DAMAGE_REDUCE_POWER.ToString();
		this.SKILL_SPEED_LABEL.text = unit.S_SKILL_ATTACK_SPEED.ToString();
		this.REGISTCC_LABEL.text = unit.S_REGISTCC.ToString();
		this.REGISTDISEASE_LABEL.text = unit.S_REGISTDISEASE.ToString();
	}
}
