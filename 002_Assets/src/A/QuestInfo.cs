/*
 * Quest definition holding text, NPC and sprite, a clear condition, and tutorial and battle prefab
 * names.
 */
namespace A
{
    public sealed class QuestInfo : BLB
    {
        public int IDX;

        public string TITLE = string.Empty;

        public string SPRITE = string.Empty;

        public string NPC_NAME = string.Empty;

        public string DESCRIPTION = string.Empty;

        public string DONE_DESC = string.Empty;

        public string CLEAR_TYPE = string.Empty;

        public int CLEAR_VALUE;

        /// <summary>
        /// The rewards are laid out as three fixed slots, each with a title, type, value and count,
        /// rather than as a list.
        /// </summary>
        public string REWARD1_TITLE = string.Empty;

        public string REWARD1_TYPE = string.Empty;

        public int REWARD1_VALUE;

        public int REWARD1_CNT;

        public string REWARD2_TITLE = string.Empty;

        public string REWARD2_TYPE = string.Empty;

        public int REWARD2_VALUE;

        public int REWARD2_CNT;

        public string REWARD3_TITLE = string.Empty;

        public string REWARD3_TYPE = string.Empty;

        public int REWARD3_VALUE;

        public int REWARD3_CNT;

        /// <summary>
        /// Starts as "N"; the class holds the raw string and does not turn it into a bool.
        /// </summary>
        public string TUTORIAL = "N";

        public string TUTORIAL_PREFAB = string.Empty;

        public string INBATTLE_PREFAB = string.Empty;

        public string ENDBATTLE_PREFAB = string.Empty;

        public int BATTLE_WAVE;
    }
}
