/*
 * Theme definition with a title, a sprite, a title color, a map position, a stage range, a
 * predecessor theme and a lobby background type.
 */
namespace A
{
    public sealed class ThemeInfo : BLB
    {
        public int THEME_SEQ;

        public int THEME;

        public string TITLE = string.Empty;

        public string SPRITE_NAME = string.Empty;

        /// <summary>
        /// The title color is stored as three separate int channels, and no Color is built here.
        /// </summary>
        public int TITLE_COLOR_R;

        public int TITLE_COLOR_G;

        public int TITLE_COLOR_B;

        public int POS_X;

        public int POS_Y;

        public string DESCRIPTION = string.Empty;

        public int PRE_THEME;

        public string THEME_TYPE = string.Empty;

        public int FIRST_STAGE;

        public int LAST_STAGE;

        public int CNT_STAGE;

        // 로비에 그릴 배경 ("" 또는 "LOBBY": 베이스캠프)
        public string BG_TYPE = string.Empty;

        /// <summary>
        /// Returns BG_TYPE unchanged, so an empty value is not converted into "LOBBY".
        /// </summary>
        public string GetBGType()
        {
            return BG_TYPE;
        }
    }
}
