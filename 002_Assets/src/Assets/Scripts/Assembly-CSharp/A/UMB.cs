/*
 * Equipped entry: an index plus a type string that selects which lookup supplies its sprite.
 */
namespace A
{
	public sealed class UMB : BLB
	{
		public int EQUIP_IDX;

		public string EQUIP_TYPE = string.Empty;

		/// <summary>
		/// An exact, case-sensitive match on "ITEM", "ESSENCE" or "ACCESSORY" picks the stage
		/// manager lookup. Any other type yields empty. A found entry is read directly, so the
		/// index must exist.
		/// </summary>
		public string B
		{
			get
			{
				if (this.EQUIP_TYPE == "ITEM")
				{
					Item item = MainDataManager.GetStageManager().ghb(this.EQUIP_IDX);
					return item.B;
				}
				if (this.EQUIP_TYPE == "ESSENCE")
				{
					VMB essence = MainDataManager.GetStageManager().ghi(this.EQUIP_IDX);
					return essence.B;
				}
				if (this.EQUIP_TYPE == "ACCESSORY")
				{
					BMB accessory = MainDataManager.GetStageManager().ghg(this.EQUIP_IDX);
					return accessory.D;
				}
				return string.Empty;
			}
		}
	}
}
