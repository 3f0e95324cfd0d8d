/*
 * One recipe ingredient with a type, an index and a count. It resolves a sprite by looking up
 * SRC_IDX through the stage manager, picking the lookup from SRC_TYPE.
 */
namespace A
{
    public sealed class RecipeSource : BLB
    {
        public string SRC_TYPE = string.Empty;

        public int SRC_IDX;

        public int SRC_CNT;

        public string SpriteName
        {
            get
            {
                // ITEM and ESSENCE return the record's B field and ACCESSORY returns D. Any other
                // type, including "NONE", returns an empty string. A null lookup result throws on
                // the field access.
                string text = this.SRC_TYPE;
                if (text == "ITEM")
                {
                    Item item = MainDataManager.GetStageManager().ghb(this.SRC_IDX);
                    return item.B;
                }
                if (text == "ACCESSORY")
                {
                    BMB accessory = MainDataManager.GetStageManager().ghg(this.SRC_IDX);
                    return accessory.D;
                }
                if (!(text == "ESSENCE"))
                {
                    return string.Empty;
                }
                VMB essence = MainDataManager.GetStageManager().ghi(this.SRC_IDX);
                return essence.B;
            }
        }
    }
}
