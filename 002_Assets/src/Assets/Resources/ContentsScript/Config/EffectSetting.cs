using GameCore;
namespace A
{
    public sealed class SO
    {
        public SO()
        {
        }

        public static string B()
        {
            return PlayerPrefsUtil.C("CONFIG_EFFECT_SOUND", "ON", false, true);
        }

        public static void gbe()
        {
            string current = SO.B();
            if (current.Equals("ON") == false)
            {
                PlayerPrefsUtil.D("CONFIG_EFFECT_SOUND", "ON", false, true);
                return;
            }
            PlayerPrefsUtil.D("CONFIG_EFFECT_SOUND", "OFF", false, true);
        }

        public static bool gbf()
        {
            return PlayerPrefsUtil.C("CONFIG_BGM_SOUND", "ON", false, true).Equals("ON");
        }

        public static void C()
        {
            string value = (SO.gbf() == true) ? "OFF" : "ON";
            PlayerPrefsUtil.D("CONFIG_BGM_SOUND", value, false, true);
        }

        public static string gbg()
        {
            return PlayerPrefsUtil.C("CONFIG_LANGUAGE", "kr", false, true);
        }

        public static void D()
        {
            string current = SO.gbg();
            if (current.Equals("kr") == false)
            {
                PlayerPrefsUtil.D("CONFIG_LANGUAGE", "kr", false, true);
                return;
            }
            PlayerPrefsUtil.D("CONFIG_LANGUAGE", "en", false, true);
        }
    
    }

}
