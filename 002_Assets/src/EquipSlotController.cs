/*
 * Shows one unit's equipment slot: setUserItem stores the unit, fetches the item for slotIndex
 * through UnitInfo.GetUserItem and shows its icon, rank and level or hides them; slotIndex must be
 * set first, as EquipLayerController does.
 */
using UnityEngine;

// 영웅의 장비 슬롯 하나 (slotIndex: 1~4, 6) : 장착한 장비의 아이콘, 등급, 레벨을 보여준다
public class EquipSlotController : MonoBehaviour
{

	public int slotIndex = 0;
	public UISprite BGIconSprite = null;
	public UISprite IconSprite = null;
	public UISprite IconStatusSprite = null;
	public UISlider RankSlider = null;
	public GameObject PointerLayer;
	public UILabel LevelLabel = null;
	private UnitInfo unit = null;
	private UserItem userItem = null;

	public void setUserItem(UnitInfo unit)
	{
		this.unit = unit;
		this.userItem = unit.GetUserItem(this.slotIndex);
		if (this.BGIconSprite != null)
		{
			this.BGIconSprite.gameObject.SetActive(true);
		}
		// Only an item with a positive USER_ITEM_SEQ counts as equipped; null or sequence 0 hides
		// the icon, rank and level.
		if (this.userItem != null && this.userItem.USER_ITEM_SEQ > 0L)
		{
			this.IconSprite.gameObject.SetActive(true);
			this.IconSprite.spriteName = this.userItem.SPRITE_NAME;
			if (this.RankSlider != null)
			{
				this.RankSlider.gameObject.SetActive(true);
				// Rank over 7 fills the slider, e.g. rank 3 gives about 0.43.
				this.RankSlider.sliderValue = (float)this.userItem.RANK / 7f;
			}
			if (this.LevelLabel != null)
			{
				// Visibility follows the EquipLVDisplay setting, but the text is set either way.
				this.LevelLabel.gameObject.SetActive(MainDataManager.EquipLVDisplay);
				this.LevelLabel.text = this.userItem.LEVEL.ToString();
			}
		}
		else
		{
			this.IconSprite.gameObject.SetActive(false);
			if (this.RankSlider != null)
			{
				this.RankSlider.gameObject.SetActive(false);
			}
			if (this.LevelLabel != null)
			{
				this.LevelLabel.gameObject.SetActive(false);
			}
		}
	}

	public void setPointer(bool show)
	{
		this.PointerLayer.SetActive(show);
	}

	public void hideIcon()
	{
		if (this.IconStatusSprite != null)
		{
			this.IconStatusSprite.gameObject.SetActive(false);
		}
	}
}
