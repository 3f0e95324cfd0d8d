/*
 * Defines FK, a result record of KYB fields plus a hash string zj, and HK helpers that hash it
 * with a key, flatten it to an underscore-joined string and test GK flag bits. zj stays empty
 * until HK.B(key) runs.
 */
using JetBrains.Annotations;
using Util;

namespace A
{
    public sealed class FK
    {
        public KYB B = KYB.B(0);
        public KYB C = KYB.B(0);
        public KYB D = KYB.B(0);
        public KYB E = KYB.B(0);
        public KYB G = KYB.B(0);
        public KYB H = KYB.B(0);
        public KYB I = KYB.B(0);
        public KYB J = KYB.B(0);
        [NotNull]
        public string zj = string.Empty;
        public KYB K = KYB.B(0);

        public int Value
        {
            // Reads add BattleScript.alpha to the stored K, while writes store the value as given:
            // after Value = 10 with alpha 3, Value reads 13.
            get { return KYB.C(K) + BattleScript.alpha; }
            set { K = KYB.B(value); }
        }
    }

    public static class HK
    {
        public static void B([NotNull] this FK result, [NotNull] string key)
        {
            // Hashed in the order B, D, E, H, key, C, G, I, Value with no separators; J is left
            // out, and changing any included field afterwards leaves zj stale.
            string text = result.B.ToString() + result.D.ToString() + result.E.ToString() + result.H.ToString() + key + result.C.ToString() + result.G.ToString() + result.I.ToString() + result.Value.ToString();
            using (var sha1 = System.Security.Cryptography.SHA1.Create())
            {
                result.zj = GameExtensions.ToHex(sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text)));
            }
        }

        [NotNull]
        public static string B([NotNull] this FK result)
        {
            return result.B.ToString() + "_" + result.D.ToString() + "_" + result.E.ToString() + "_" + result.H.ToString() + "_" + result.C.ToString() + "_" + result.G.ToString() + "_" + result.I.ToString() + "_" + result.Value.ToString() + "_" + result.zj + "_" + KYB.gi;
        }

        public static int ftw([NotNull] this FK result)
        {
            return result.Value;
        }

        /// <summary>
        /// B is true when flags shares any bit with flag, C when it shares none: flags 0b0101 with
        /// flag 0b0110 gives B true and C false.
        /// </summary>
        public static bool B(this GK flags, GK flag)
        {
            return (flags & flag) != 0;
        }

        public static bool C(this GK flags, GK flag)
        {
            return (flags & flag) == 0;
        }
    }
}
