/*
 * Manages one list cell. It lazily instantiates a card from the memSlot prefab while the cell is
 * near the screen and destroys it when the cell is off screen. It also names its GameObject with
 * sort keys built from hero or unit data. setSlot must run first, because it stores the prefab,
 * hero and callback and builds the keys. setUnit then switches the keys to the unit's values. Each
 * Update runs checkPosition, which makes or removes the card, rebuilds names when ATTACK_TEAM or
 * FAVORITE_YN change, and fires the callback deferred by forceSelect.
 */
using System;
using System.Globalization;
using UnityEngine;

public class SlotController : MonoBehaviour
{
	public GameObject memSlot;

	public int drawIndex;

	/// <summary>
	/// When this is null, the cell shows the hero template instead of an owned unit; setNames and
	/// drawNormalSlot both branch on it.
	/// </summary>
	private UnitInfo unit;

	private A.KNB hero;

	public bool visible = true;

	/// <summary>
	/// Snapshot of the unit's ATTACK_TEAM and FAVORITE_YN, compared every frame to detect changes
	/// made elsewhere.
	/// </summary>
	private UnitInfo bUnit;

	private bool forceSel;

	public int drawOption;

	private GameObject memberSlot;

	private MemberSlotController._eventHandler ss;

	public bool drawAlways;

	private MemberSlotController msc;

	/// <summary>
	/// Four sort keys chosen by setName. Keys 0 and 1 lead with rank (key 0 inverted as 10 - RANK),
	/// and keys 2 and 3 lead with level (key 2 inverted as 1000 - LEVEL).
	/// </summary>
	private string[] names;

	public bool isNew;

	private int nameIdx;

	public bool isChecked;

	private void Start()
	{
	}

	private void Update()
	{
		this.checkPosition();
	}

	public void checkPosition()
	{
		if (this.drawAlways)
		{
			this.makeUnit();
		}
		else
		{
			// Viewport coordinates span 0 to 1 for the first camera. The 0.05 margin keeps cards
			// just past an edge alive, so they are not rebuilt at the boundary.
			Vector3 vector = Camera.allCameras[0].WorldToViewportPoint(base.gameObject.transform.position);
			if (vector.x < -0.05 || vector.x > 1.05 || vector.y < -0.05 || vector.y > 1.05)
			{
				this.delUnit();
			}
			else
			{
				this.makeUnit();
			}
		}
		if (this.unit == null)
		{
			return;
		}
		// The snapshot is seeded once. Only ATTACK_TEAM, LEVEL and JOB_IDX are copied here;
		// FAVORITE_YN is synced by the check below.
		if (this.bUnit == null)
		{
			this.bUnit = new UnitInfo();
			this.bUnit.ATTACK_TEAM = this.unit.ATTACK_TEAM;
			this.bUnit.LEVEL = this.unit.LEVEL;
			this.bUnit.JOB_IDX = this.unit.JOB_IDX;
		}
		if (this.bUnit.ATTACK_TEAM != this.unit.ATTACK_TEAM)
		{
			this.setNames();
			this.setName(this.nameIdx, this.drawAlways);
			this.bUnit.ATTACK_TEAM = this.unit.ATTACK_TEAM;
		}
		if (this.bUnit.FAVORITE_YN != this.unit.FAVORITE_YN)
		{
			this.setNames();
			this.setName(this.nameIdx, this.drawAlways);
			this.bUnit.FAVORITE_YN = this.unit.FAVORITE_YN;
		}
		// Deferred from forceSelect so that makeUnit has created the card, and set msc, before the
		// callback receives it.
		if (this.forceSel)
		{
			this.forceSel = false;
			this.makeUnit();
			this.ss(this.msc);
		}
	}

	/// <summary>
	/// Sets the check state immediately but leaves the selection callback to the next
	/// checkPosition.
	/// </summary>
	public void forceSelect()
	{
		this.setCheckValue(true);
		this.forceSel = true;
	}

	public void setSlot(GameObject memSlot, A.KNB hero, int drawIndex, MemberSlotController._eventHandler ss)
	{
		this.memSlot = memSlot;
		this.hero = hero;
		this.drawIndex = drawIndex;
		this.ss = ss;
		this.setNames();
		// hero must be set whenever unit is null, because setNames then reads hero.RANK and
		// hero.HERO_IDX.
		base.gameObject.name = this.names[0];
	}

	public void setUnit(UnitInfo unit)
	{
		this.unit = unit;
		// IS_NEW is consumed: it is copied into isNew and then set to "N" on the shared UnitInfo,
		// so a later setUnit with the same object reads false.
		if (unit.IS_NEW == "Y")
		{
			this.isNew = true;
		}
		else
		{
			this.isNew = false;
		}
		unit.IS_NEW = "N";
		this.setNames();
	}

	public void setInfoBtn(bool infoBtn)
	{
		if (this.msc != null)
		{
			this.msc.setUnitInfoBtn(infoBtn);
		}
	}

	private void setNames()
	{
		this.names = new string[]
		{
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		};
		if (this.unit == null)
		{
			// Template entries use the prefix "RANK_1_"/"LV_1_" while units use "_0_", so in
			// string order every unit key precedes every template key.
			this.names[0] = string.Concat(new string[]
			{
				"RANK_1_",
				this.fillZero(10 - this.hero.RANK),
				"_",
				this.fillZero1(this.hero.HERO_IDX),
				"_",
				this.fillZero(1000),
				"_",
				0.ToString(CultureInfo.InvariantCulture)
			});
			this.names[1] = string.Concat(new string[]
			{
				"RANK_1_",
				this.fillZero(this.hero.RANK),
				"_",
				this.fillZero1(this.hero.HERO_IDX),
				"_",
				this.fillZero(1000),
				"_",
				0.ToString(CultureInfo.InvariantCulture)
			});
			this.names[2] = "LV_1_" + this.fillZero(1) + "_" + this.fillZero(10 - this.hero.RANK) + "_" + this.fillZero1(this.hero.HERO_IDX) + "_" + 0.ToString(CultureInfo.InvariantCulture);
			this.names[3] = "LV_1_" + this.fillZero(1) + "_" + this.fillZero(10 - this.hero.RANK) + "__" + this.fillZero1(this.hero.HERO_IDX) + 0.ToString(CultureInfo.InvariantCulture);
		}
		else
		{
			// Example: RANK 3, HERO_IDX 42, LEVEL 25 and UNIT_SEQ 9 give
			// "RANK_0_007_000042_975_9".
			this.names[0] = string.Concat(new object[]
			{
				"RANK_0_",
				this.fillZero(10 - this.unit.RANK),
				"_",
				this.fillZero1(this.unit.HERO_IDX),
				"_",
				this.fillZero(1000 - this.unit.LEVEL),
				"_",
				this.unit.UNIT_SEQ
			});
			this.names[1] = string.Concat(new object[]
			{
				"RANK_0_",
				this.fillZero(this.unit.RANK),
				"_",
				this.fillZero1(this.unit.HERO_IDX),
				"_",
				this.fillZero(1000 - this.unit.LEVEL),
				"_",
				this.unit.UNIT_SEQ
			});
			this.names[2] = string.Concat(new object[]
			{
				"LV_0_",
				this.fillZero(1000 - this.unit.LEVEL),
				"_",
				this.fillZero(10 - this.unit.RANK),
				"_",
				this.fillZero1(this.unit.HERO_IDX),
				"_",
				this.unit.UNIT_SEQ
			});
			this.names[3] = string.Concat(new object[]
			{
				"LV_0_",
				this.fillZero(this.unit.LEVEL),
				"_",
				this.fillZero(10 - this.unit.RANK),
				"__",
				this.fillZero1(this.unit.HERO_IDX),
				this.unit.UNIT_SEQ
			});
		}
	}

	/// <summary>
	/// Passing always as true also creates the card right away, whatever the screen position.
	/// </summary>
	public void setName(int idx, bool always)
	{
		this.nameIdx = idx;
		base.gameObject.name = this.names[idx];
		this.drawAlways = always;
		if (this.drawAlways)
		{
			this.makeUnit();
		}
	}

	public void setAlways(bool always)
	{
		this.drawAlways = always;
		if (this.drawAlways)
		{
			this.makeUnit();
		}
	}

	public void setVisible(bool visible)
	{
		this.visible = visible;
	}

	public bool getVisible()
	{
		return this.visible;
	}

	public void setUnitUpdate(UnitInfo newUnit)
	{
		Debug.Log("update unit!!!!");
	}

	private void delUnit()
	{
		if (this.memSlot != null)
		{
			UnityEngine.Object.Destroy(this.memberSlot);
			this.memberSlot = null;
			this.msc = null;
		}
	}

	/// <summary>
	/// Creates a card only when none exists, so the per-frame call does nothing once the card is
	/// built.
	/// </summary>
	private void makeUnit()
	{
		if (this.memberSlot == null)
		{
			this.drawSlot();
		}
	}

	public void drawSlot()
	{
		this.drawNormalSlot();
	}

	public void drawNormalSlot()
	{
		// The card is a child of this cell, and msc is read from it after setup, so msc stays null
		// until the first draw.
		this.memberSlot = (GameObject)UnityEngine.Object.Instantiate(this.memSlot);
		this.memberSlot.transform.parent = base.gameObject.transform;
		this.memberSlot.transform.localPosition = new Vector3(0f, 0f, -10f);
		this.memberSlot.transform.localScale = new Vector3(1f, 1f, 1f);
		UnitCardController component = this.memberSlot.GetComponent<UnitCardController>();
		if (this.unit != null)
		{
			component.setUnit(this.unit);
		}
		else
		{
			component.setHero(this.hero);
		}
		component.setName("MEMBER_SLOT_" + this.fillZero(this.drawIndex));
		this.msc = this.memberSlot.GetComponent<MemberSlotController>();
	}

	public void setNew(bool isNew)
	{
		this.isNew = isNew;
		if (this.msc != null)
		{
			this.msc.setNewIcon(isNew);
		}
	}

	public MemberSlotController getMemeberSlotController()
	{
		return this.msc;
	}

	/// <summary>
	/// Pads to three digits by keeping the last three characters: 7 gives "007", while 1234 gives
	/// "234".
	/// </summary>
	public string fillZero(int rank)
	{
		string s = "000" + rank;
		return s.Substring(s.Length - 3);
	}

	/// <summary>
	/// Same as fillZero but with six characters; 42 gives "000042".
	/// </summary>
	public string fillZero1(int rank)
	{
		string s = "000000" + rank;
		return s.Substring(s.Length - 6);
	}

	public UnitInfo getMyUnit()
	{
		return this.unit;
	}

	/// <summary>
	/// The value reaches the card's UICheckbox only when a card currently exists.
	/// </summary>
	public void setCheckValue(bool isChecked)
	{
		this.isChecked = isChecked;
		if (this.msc != null)
		{
			this.msc.GetComponent<UICheckbox>().isChecked = isChecked;
		}
	}
}
