/*
 * Crafting recipe that holds up to four ingredient slots as flat fields and resolves its result
 * from RECIPE_TYPE and RESULT_IDX. The three Result* properties share one dispatch: ITEM goes
 * through ghb, ESSENCE through ghi and ACCESSORY through ghg on the stage manager. Any other type
 * gives an empty string or 0. Source1 to Source4 turn each filled slot into a new RecipeSource,
 * and Sources collects them in slot order.
 */
using System.Collections.Generic;

namespace A
{
    public sealed class RecipeInfo : BLB
    {
        public int RECIPE_IDX;

        public string RECIPE_TYPE = string.Empty;

        public int RESULT_IDX;

        public string COST_TYPE = string.Empty;

        public int COST;

        /// <summary>
        /// Slot N counts as present only when SRC_N_TYPE is neither "NONE" nor empty. The index and
        /// count fields are not checked.
        /// </summary>
        public int SRC_1_IDX;

        public string SRC_1_TYPE = string.Empty;

        public int SRC_1_CNT;

        public int SRC_2_IDX;

        public string SRC_2_TYPE = string.Empty;

        public int SRC_2_CNT;

        public int SRC_3_IDX;

        public string SRC_3_TYPE = string.Empty;

        public int SRC_3_CNT;

        public int SRC_4_IDX;

        public string SRC_4_TYPE = string.Empty;

        public int SRC_4_CNT;

        /// <summary>
        /// Dispatches on RECIPE_TYPE and looks up RESULT_IDX. Nothing is cached, so each read
        /// repeats the lookup.
        /// </summary>
        public string ResultSpriteName
        {
            get
            {
                string text = this.RECIPE_TYPE;
                if (text == "ITEM")
                {
                    Item item = MainDataManager.GetStageManager().ghb(this.RESULT_IDX);
                    // A null lookup result would throw here. The same holds for the essence and
                    // accessory branches below.
                    return item.B;
                }
                if (text == "ESSENCE")
                {
                    VMB essence = MainDataManager.GetStageManager().ghi(this.RESULT_IDX);
                    return essence.B;
                }
                // Only the exact, case-sensitive strings ITEM, ESSENCE and ACCESSORY are
                // recognized, so "item" falls through to the empty result.
                if (!(text == "ACCESSORY"))
                {
                    return string.Empty;
                }
                BMB accessory = MainDataManager.GetStageManager().ghg(this.RESULT_IDX);
                // Accessories supply their D field, while items and essences supply B.
                return accessory.D;
            }
        }

        /// <summary>
        /// Same three-way dispatch as ResultSpriteName, but it returns each record's NAME. Any
        /// other type gives an empty string.
        /// </summary>
        public string ResultName
        {
            get
            {
                string text = this.RECIPE_TYPE;
                if (text == "ITEM")
                {
                    Item item = MainDataManager.GetStageManager().ghb(this.RESULT_IDX);
                    return item.NAME;
                }
                if (text == "ESSENCE")
                {
                    VMB essence = MainDataManager.GetStageManager().ghi(this.RESULT_IDX);
                    return essence.NAME;
                }
                if (!(text == "ACCESSORY"))
                {
                    return string.Empty;
                }
                BMB accessory = MainDataManager.GetStageManager().ghg(this.RESULT_IDX);
                return accessory.NAME;
            }
        }

        /// <summary>
        /// Same dispatch again, returning an int. An unknown type gives 0.
        /// </summary>
        public int ResultRank
        {
            get
            {
                string text = this.RECIPE_TYPE;
                if (text == "ITEM")
                {
                    Item item = MainDataManager.GetStageManager().ghb(this.RESULT_IDX);
                    return item.RANK;
                }
                if (text == "ESSENCE")
                {
                    VMB essence = MainDataManager.GetStageManager().ghi(this.RESULT_IDX);
                    return essence.RANK;
                }
                if (!(text == "ACCESSORY"))
                {
                    return 0;
                }
                BMB accessory = MainDataManager.GetStageManager().ghg(this.RESULT_IDX);
                // Accessories report GRADE here, while items and essences report RANK.
                return accessory.GRADE;
            }
        }

        /// <summary>
        /// Builds a new list on every read, in slot order 1 to 4, and skips empty slots. For
        /// example, if only slots 1 and 3 are filled, the result is [Source1, Source3] with Count
        /// 2. With no filled slot the list is empty, never null.
        /// </summary>
        public List<RecipeSource> Sources
        {
            get
            {
                List<RecipeSource> list = new List<RecipeSource>();
                // Each SourceN getter runs twice, once for the null check and once for Add, so the
                // object added is a fresh instance rather than the one that was checked.
                if (this.Source1 != null)
                {
                    list.Add(this.Source1);
                }
                if (this.Source2 != null)
                {
                    list.Add(this.Source2);
                }
                if (this.Source3 != null)
                {
                    list.Add(this.Source3);
                }
                if (this.Source4 != null)
                {
                    list.Add(this.Source4);
                }
                return list;
            }
        }

        /// <summary>
        /// Returns a new RecipeSource that copies slot 1's type, index and count, or null when the
        /// slot is empty.
        /// </summary>
        public RecipeSource Source1
        {
            get
            {
                // The comparisons are ordinal and case-sensitive, so "none" counts as a real type.
                // A null SRC_1_TYPE also passes both checks.
                if (this.SRC_1_TYPE != "NONE" && this.SRC_1_TYPE != string.Empty)
                {
                    return new RecipeSource
                    {
                        SRC_CNT = this.SRC_1_CNT,
                        SRC_IDX = this.SRC_1_IDX,
                        SRC_TYPE = this.SRC_1_TYPE
                    };
                }
                return null;
            }
        }

        /// <summary>
        /// Same rule as Source1, applied to the slot 2 fields.
        /// </summary>
        public RecipeSource Source2
        {
            get
            {
                if (this.SRC_2_TYPE != "NONE" && this.SRC_2_TYPE != string.Empty)
                {
                    return new RecipeSource
                    {
                        SRC_CNT = this.SRC_2_CNT,
                        SRC_IDX = this.SRC_2_IDX,
                        SRC_TYPE = this.SRC_2_TYPE
                    };
                }
                return null;
            }
        }

        /// <summary>
        /// Same rule as Source1, applied to the slot 3 fields.
        /// </summary>
        public RecipeSource Source3
        {
            get
            {
                if (this.SRC_3_TYPE != "NONE" && this.SRC_3_TYPE != string.Empty)
                {
                    return new RecipeSource
                    {
                        SRC_CNT = this.SRC_3_CNT,
                        SRC_IDX = this.SRC_3_IDX,
                        SRC_TYPE = this.SRC_3_TYPE
                    };
                }
                return null;
            }
        }

        /// <summary>
        /// Same rule as Source1, applied to the slot 4 fields.
        /// </summary>
        public RecipeSource Source4
        {
            get
            {
                if (this.SRC_4_TYPE != "NONE" && this.SRC_4_TYPE != string.Empty)
                {
                    return new RecipeSource
                    {
                        SRC_CNT = this.SRC_4_CNT,
                        SRC_IDX = this.SRC_4_IDX,
                        SRC_TYPE = this.SRC_4_TYPE
                    };
                }
                return null;
            }
        }
    }
}
