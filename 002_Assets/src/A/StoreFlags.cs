/*
 * Eight store flags held as strings, each starting as "N".
 */
namespace A
{
    public sealed class StoreFlags : BLB
    {
        public string STORE_HIGH = "N";

        public string STORE_HIGH_ITEM = "N";

        public string STORE_FRIEND = "N";

        public string STORE_HERO = "N";

        public string STORE_HERO_ITEM = "N";

        public string STORE_FRIEND_ITEM = "N";

        public string STORE_FRIEND_JOB = "N";

        public string STORE_GEM_JOB = "N";
    }
}
