/*
 * Serializable data. DN wraps one wave's UnitInfo array, and EN groups the waves with a player's
 * id, name, image URL, sequence number, rune skill index, side, auto-skill flags and base camp
 * index, level and activation.
 */
using A;

#region Class: WorldMapScript
namespace A
{
    # region Struct: MonsterTeam
	[GameCore.GameData]
    public sealed class DN
    {
        public global::UnitInfo[] units;

        public DN()
        {
        }
        
        public DN(global::UnitInfo[] units)
        {
            this.units = units;
        }
    }
    #endregion

    #region Struct: PlayAIRequest
    [GameCore.GameData]
    public sealed class EN
    {
        public DN[] waves;
        public int playerId;
        public string name;
        public string imageUrl;
        public long userSEQ;
        public int runeSkillIndex;
        public bool isLeftTeam;

        public bool autoJobSkill;
        public bool autoBurstSkill;

		public int baseCampIndex;
        public int baseCampLevel;
        public bool baseCampActivated;
    }
    #endregion

}
#endregion
