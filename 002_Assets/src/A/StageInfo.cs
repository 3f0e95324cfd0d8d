/*
 * Stage definition that derives boss and theme display data on demand. The boss properties look up
 * a UnitInfo by BOSS_HERO_IDX through the stage manager, and the theme members look up a ThemeInfo
 * by THEME through the quest manager. Nothing is cached, so every read repeats its lookup. A
 * missing record gives an empty string, opaque white or null.
 */
using UnityEngine;

namespace A
{
    public sealed class StageInfo : BLB
    {
        public int STAGE_SEQ;

        public int THEME;

        public string STAGE_NO = string.Empty;

        public string STAGE_NAME = string.Empty;

        public string TICKET_TYPE = string.Empty;

        public int TICKET_COST;

        public int ACC_EXP;

        public int EXP;

        public string STAGE_TYPE = string.Empty;

        public int POSITION_X;

        public int POSITION_Y;

        public int BG_INDEX;

        public int STAGE;

        public int STAGE_GOLD;

        public int BOSS_HERO_IDX;

        public int BOSS_JOB_IDX;

        public int GEM_COST;

        public int MAX_TRY_CNT;

        public int BONUS_F_PT;

        public int RAID_TICKET_COST;

        /// <summary>
        /// Sets JOB_IDX to BOSS_JOB_IDX before it reads SPRITE_NAME. That assignment stays on the
        /// object ggz returned after this getter ends.
        /// </summary>
        public string BossSpriteName
        {
            get
            {
                UnitInfo unitInfo = MainDataManager.GetStageManager().ggz(this.BOSS_HERO_IDX);
                if (unitInfo != null)
                {
                    unitInfo.JOB_IDX = this.BOSS_JOB_IDX;
                    return unitInfo.SPRITE_NAME;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Unlike BossSpriteName, this does not set JOB_IDX before reading.
        /// </summary>
        public Color32 BossFrameColor
        {
            get
            {
                UnitInfo unitInfo = MainDataManager.GetStageManager().ggz(this.BOSS_HERO_IDX);
                if (unitInfo != null)
                {
                    return unitInfo.FRAME_COLOR;
                }
                // With no unit found, the fallback is opaque white: all four channels are 255.
                return new Color32(255, 255, 255, 255);
            }
        }

        /// <summary>
        /// Returns the lookup result as is, which is null when no unit matches BOSS_HERO_IDX.
        /// </summary>
        public UnitInfo BossUnit
        {
            get
            {
                UnitInfo unitInfo = MainDataManager.GetStageManager().ggz(this.BOSS_HERO_IDX);
                if (unitInfo != null)
                {
                    return unitInfo;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when THEME has no matching theme.
        /// </summary>
        public string ThemeTitle
        {
            get
            {
                ThemeInfo theme = MainDataManager.GetQuestManager().C(this.THEME);
                if (theme != null)
                {
                    return theme.TITLE;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Same lookup as ThemeTitle, returning SPRITE_NAME instead.
        /// </summary>
        public string ThemeSpriteName
        {
            get
            {
                ThemeInfo theme = MainDataManager.GetQuestManager().C(this.THEME);
                if (theme != null)
                {
                    return theme.SPRITE_NAME;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Same lookup again, but hands back the ThemeInfo itself, which may be null.
        /// </summary>
        public ThemeInfo GetTheme()
        {
            ThemeInfo result = MainDataManager.GetQuestManager().C(this.THEME);
            return result;
        }
    }
}
