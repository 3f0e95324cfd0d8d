/*
 * Tutorial step with main, sub, next and restart indexes, a layer name and dialogue text.
 */
namespace A
{
    public sealed class TutorialInfo : BLB
    {
        public string TUTO_TYPE = string.Empty;

        public int MAIN_TUTO_IDX;

        public int SUB_TUTO_IDX;

        public int NEXT_TUTO_IDX;

        public int RESTART_TUTO_IDX;

        public string LAYER_NAME = string.Empty;

        public string DIALOGUE = string.Empty;
    }
}
