/*
 * Rune definition: index, name, description and sprite name.
 */
namespace A
{
    public sealed class RuneInfo : BLB
    {
        public string NAME = string.Empty;

        public int RUNE_IDX;

        public string DESCRIPTION = string.Empty;

        public string SPRITE_NAME = string.Empty;
    }
}
