/*
 * Static accessors for three settings stored as strings through PlayerPrefsUtil: effect sound and
 * BGM, each ON or OFF and defaulting to ON, and language, kr or en, defaulting to kr. Each toggle
 * reads the current value and writes the other value.
 */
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
            return PlayerPrefsUtil.GetString("CONFIG_EFFECT_SOUND", "ON", false, true);
        }

        public static void gbe()
        {
            string current = SO.B();
            // Any stored value other than ON counts as off and becomes ON; BGM works the same way
            // through gbf and C.
            if (current.Equals("ON") == false)
            {
                PlayerPrefsUtil.SetString("CONFIG_EFFECT_SOUND", "ON", false, true);
                return;
            }
            PlayerPrefsUtil.SetString("CONFIG_EFFECT_SOUND", "OFF", false, true);
        }

        public static bool gbf()
        {
            return PlayerPrefsUtil.GetString("CONFIG_BGM_SOUND", "ON", false, true).Equals("ON");
        }

        public static void C()
        {
            string value = (SO.gbf() == true) ? "OFF" : "ON";
            PlayerPrefsUtil.SetString("CONFIG_BGM_SOUND", value, false, true);
        }

        public static string gbg()
        {
            return PlayerPrefsUtil.GetString("CONFIG_LANGUAGE", "kr", false, true);
        }

        public static void D()
        {
            string current = SO.gbg();
            // Likewise, any language other than kr, whether en or an unknown value, switches to
            // kr.
            if (current.Equals("kr") == false)
            {
                PlayerPrefsUtil.SetString("CONFIG_LANGUAGE", "kr", false, true);
                return;
            }
            PlayerPrefsUtil.SetString("CONFIG_LANGUAGE", "en", false, true);
        }
    
    }

}
