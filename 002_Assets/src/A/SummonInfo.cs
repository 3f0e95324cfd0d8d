/*
 * Summon entry that picks a shop sprite from its SEQ and TYPE.
 */
namespace A
{
    public sealed class SummonInfo : BLB
    {
        public int SEQ;

        public string SUMMON_TYPE = string.Empty;

        public string TITLE = string.Empty;

        public string DESCRIPTION = string.Empty;

        public string TYPE = string.Empty;

        public int GRADE;

        public string SpriteName
        {
            get
            {
                string result = "Icon_GiftBox";
                // SEQ 1 and 4 return fixed sprites whatever TYPE is. For other SEQ values, HERO
                // gives Shop_Hero, ITEM, ACCESSORY or ESSENCE give Shop_Item, and anything else
                // keeps Icon_GiftBox. For example, SEQ 4 with TYPE HERO still returns Shop_Gold.
                switch (this.SEQ)
                {
                    case 1:
                        result = "Shop_Gem";
                        break;
                    case 4:
                        result = "Shop_Gold";
                        break;
                    default:
                        // These two checks cannot both match, so the order between them does not
                        // matter.
                        if (this.TYPE == "HERO")
                        {
                            result = "Shop_Hero";
                        }
                        if (this.TYPE == "ITEM" || this.TYPE == "ACCESSORY" || this.TYPE == "ESSENCE")
                        {
                            result = "Shop_Item";
                        }
                        break;
                }
                return result;
            }
        }
    }
}
