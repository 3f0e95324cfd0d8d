/*
 * Shows one recipe ingredient: its sprite, the held count against the required SRC_CNT, and a
 * completed layer once enough is held. makeMaterial stores the ingredient and redraws everything.
 * Start registers three MainDataManager listeners, and each one reruns makeMaterial with the
 * stored values so the row follows inventory changes. isCompleted reports the result of the last
 * redraw. ShowDetailInfo passes the stored ingredient to an EquipUpgradeController found four
 * transforms up.
 */
using UnityEngine;

public class RecipeMaterialController : MonoBehaviour
{
	public UISprite MaterialSprite;

	public UILabel OwnCntLabel;

	public UILabel MyCntLabel;

	public UILabel MaxCntLabel;

	public GameObject CompleteLayer;

	/// <summary>
	/// The last ingredient and flag passed to makeMaterial, kept so the listener callbacks can
	/// redraw with the same input.
	/// </summary>
	private A.RecipeSource material;

	private bool isAuto;

	private bool m_bCompleted;

	private void Start()
	{
		MainDataManager.instance.addListener(MainDataManager.SIGNAL.USER_ITEM_CHANGED, base.gameObject, new A.TBB.IZ(this.updateMyCount));
		MainDataManager.instance.addListener(MainDataManager.SIGNAL.USER_ACC_CHANGED, base.gameObject, new A.TBB.IZ(this.updateMyCount));
		MainDataManager.instance.addEventListener(A.MEB.WBB.C, base.gameObject, new A.MEB.YBB(this.updateMyCount));
	}

	/// <summary>
	/// Listener callback that replays makeMaterial; if no material was ever set, it just hides the
	/// row again.
	/// </summary>
	private void updateMyCount()
	{
		this.makeMaterial(this.material, this.isAuto);
	}

	public void makeMaterial(A.RecipeSource material, bool isAuto)
	{
		this.material = material;
		this.isAuto = isAuto;
		// Reset before the type branches, so an SRC_TYPE matching none of ITEM, ACCESSORY or
		// ESSENCE leaves the row reported as not completed.
		this.m_bCompleted = false;
		// A null material hides the row, and isCompleted then returns true, so an empty slot does
		// not count as missing.
		if (material == null)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			base.gameObject.SetActive(true);
			// The three SRC_TYPE checks are separate ifs rather than else-if, but a given string
			// can match at most one of them.
			if (material.SRC_TYPE == "ITEM")
			{
				Item item = MainDataManager.instance.getItem(material.SRC_IDX);
				this.MaterialSprite.spriteName = item.SPRITE_NAME;
				int own_cnt = MainDataManager.GetBattleManager().gkw(item.ITEM_IDX);
				int my_cnt = MainDataManager.GetBattleManager().C(item.ITEM_IDX);
				// add_cnt is own_cnt minus my_cnt; for example, own 7 and my 5 give 2, and with
				// SRC_CNT 10 the label reads "5[FF0000](+2)[-]/10". The bracketed hex and [-] are
				// NGUI colour tags.
				int add_cnt = own_cnt - my_cnt;
				if (this.OwnCntLabel != null)
				{
					if (add_cnt > 0)
					{
						this.OwnCntLabel.text = string.Concat(new object[]
						{
							my_cnt,
							"[FF0000](+",
							add_cnt,
							")[-]/",
							material.SRC_CNT
						});
					}
					else
					{
						this.OwnCntLabel.text = string.Concat(my_cnt, "/", material.SRC_CNT);
					}
				}
				// A prefab can use a single OwnCntLabel, a MyCnt/MaxCnt pair, or both; the null
				// checks let each layout work.
				if (this.MyCntLabel != null && this.MaxCntLabel != null)
				{
					this.MaxCntLabel.text = "/" + material.SRC_CNT;
					if (add_cnt > 0)
					{
						// my_cnt turns red only while it is below SRC_CNT; the "(+n)" suffix is
						// always red.
						this.MyCntLabel.text = string.Concat(new object[]
						{
							(my_cnt >= material.SRC_CNT) ? string.Empty : "[FF0000]",
							my_cnt,
							(my_cnt >= material.SRC_CNT) ? string.Empty : "[-]",
							"[FF0000](+",
							add_cnt,
							")[-]"
						});
					}
					else
					{
						this.MyCntLabel.text = ((my_cnt < material.SRC_CNT) ? ("[FF0000]" + my_cnt + "[-]") : my_cnt.ToString());
					}
				}
				// Completion compares only my_cnt with SRC_CNT; add_cnt never counts toward it.
				this.CompleteLayer.SetActive(my_cnt >= material.SRC_CNT);
				this.m_bCompleted = (my_cnt >= material.SRC_CNT);
			}
			if (material.SRC_TYPE == "ACCESSORY")
			{
				A.BMB accessory = MainDataManager.instance.getAccessoryDB(material.SRC_IDX);
				this.MaterialSprite.spriteName = accessory.SPRITE_NAME;
				int own_cnt2 = MainDataManager.GetBattleManager().D(material.SRC_IDX);
				int my_cnt2 = MainDataManager.GetBattleManager().E(material.SRC_IDX);
				int add_cnt2 = own_cnt2 - my_cnt2;
				if (this.OwnCntLabel != null)
				{
					if (add_cnt2 > 0)
					{
						this.OwnCntLabel.text = string.Concat(new object[]
						{
							my_cnt2,
							"[FF0000](+",
							add_cnt2,
							")[-]/",
							material.SRC_CNT
						});
					}
					else
					{
						this.OwnCntLabel.text = string.Concat(my_cnt2, "/", material.SRC_CNT);
					}
				}
				if (this.MyCntLabel != null && this.MaxCntLabel != null)
				{
					this.MaxCntLabel.text = "/" + material.SRC_CNT;
					if (add_cnt2 > 0)
					{
						this.MyCntLabel.text = string.Concat(new object[]
						{
							(my_cnt2 >= material.SRC_CNT) ? string.Empty : "[FF0000]",
							my_cnt2,
							(my_cnt2 >= material.SRC_CNT) ? string.Empty : "[-]",
							"[FF0000](+",
							add_cnt2,
							")[-]"
						});
					}
					else
					{
						this.MyCntLabel.text = ((my_cnt2 < material.SRC_CNT) ? ("[FF0000]" + my_cnt2 + "[-]") : my_cnt2.ToString());
					}
				}
				this.CompleteLayer.SetActive(my_cnt2 >= material.SRC_CNT);
				this.m_bCompleted = (my_cnt2 >= material.SRC_CNT);
			}
			if (material.SRC_TYPE == "ESSENCE")
			{
				A.VMB essence = MainDataManager.instance.getJobEssenceDB(material.SRC_IDX);
				this.MaterialSprite.spriteName = essence.SPRITE_NAME;
				// Essences have a single count, so there is no "(+n)" part and completion uses
				// that count directly.
				int own_cnt3 = MainDataManager.GetEquipCharManager().goy(essence.ESSENCE_IDX).CNT;
				if (this.OwnCntLabel != null)
				{
					this.OwnCntLabel.text = own_cnt3 + "/" + material.SRC_CNT;
				}
				if (this.MyCntLabel != null && this.MaxCntLabel != null)
				{
					this.MaxCntLabel.text = "/" + material.SRC_CNT;
					this.MyCntLabel.text = ((own_cnt3 < material.SRC_CNT) ? ("[FF0000]" + own_cnt3 + "[-]") : own_cnt3.ToString());
				}
				this.CompleteLayer.SetActive(own_cnt3 >= material.SRC_CNT);
				this.m_bCompleted = (own_cnt3 >= material.SRC_CNT);
			}
		}
	}

	/// <summary>
	/// Returns the flag cached by the last makeMaterial call rather than recounting.
	/// </summary>
	public bool isCompleted()
	{
		if (this.material == null)
		{
			return true;
		}
		return this.m_bCompleted;
	}

	public void ShowDetailInfo()
	{
		// Depends on the hierarchy: the EquipUpgradeController must sit exactly four parents above
		// this object.
		base.gameObject.transform.parent.parent.parent.parent.GetComponent<EquipUpgradeController>().showDropLocation(this.material);
	}
}
