/*
 * Wraps a TeamUnitCardController for one team position and toggles a selection marker over it. The
 * marker is flipped 180 degrees when the battle manager's selected unit equals this slot's unit.
 */
using System;
using UnityEngine;

public class TeamUnitController : MonoBehaviour
{
	public GameObject selectPositionLayer;

	public TeamUnitCardController memberSlotController;

	private UnitInfo unit;

	private void Start()
	{
	}

	public void setUnit(UnitInfo unit, int positionIndex)
	{
		this.unit = unit;
		if (unit == null)
		{
			this.memberSlotController.clear(positionIndex);
		}
		else
		{
			this.memberSlotController.setUnit(unit, positionIndex);
		}
		// Every assignment hides the marker; setPositionMarker shows it again.
		this.selectPositionLayer.SetActive(false);
	}

	public void setPositionMarker(bool show)
	{
		this.selectPositionLayer.SetActive(show);
		// The rotation is reset before the comparison, so a marker flipped for an earlier unit
		// returns upright.
		this.selectPositionLayer.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		UnitInfo selectUnitInfo = MainDataManager.GetBattleManager().glm();
		if (selectUnitInfo == null)
		{
			return;
		}
		if (selectUnitInfo.Equals(this.unit))
		{
			this.selectPositionLayer.transform.eulerAngles = new Vector3(0f, 0f, 180f);
		}
	}

	public TeamUnitCardController getMemberSlotController()
	{
		return this.memberSlotController;
	}
}
