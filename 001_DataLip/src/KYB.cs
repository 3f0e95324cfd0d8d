/*
 * Stores an int as a 64-bit value made of four 16-bit fields: a random salt, the scrambled high
 * half, the scrambled low half and a check field. The constructor and B(int) encode; C and
 * ToString decode. Because the salt changes on each encoding, equal ints give different stored
 * longs, so compare decoded values instead. When the check field does not match, decoding returns
 * 0 and increments gi.
 */
namespace A {
    using System.Collections.Generic;
    public struct KYB {
        public static KYB B(int value) {
            return new KYB(value);
        }

        public KYB(int value) {
            this.encoded = KYB.Encode(value);
        }

        public static int C(KYB value) {
            return KYB.Decode(value.encoded);
        }

        public static void B() {
            KYB sample = KYB.B(4);
            KYB.C(sample);
        }

        public override string ToString() {
            return KYB.Decode(this.encoded).ToString();
        }

        public string hd() {
            // Shows the raw stored long as unpadded lowercase hex, not the decoded int.
            return this.encoded.ToString("x");
        }

        /// <summary>
        /// Shifts each field in as it is yielded, so the salt lands in bits 48-63 and the check in
        /// bits 0-15. For example, 4 with salt 0 gives 0x40004.
        /// </summary>
        private static long Encode(int value) {
            long result = 0L;
            foreach (uint part in KYB.EncodeParts(value)) {
                result <<= 16;
                result |= part;
            }
            return result;
        }

        private static IEnumerable<uint> EncodeParts(int value) {
            int high = value >> 16;
            int low = value & 65535;
            int salt = 0xFFFF & KYB.random.Next(0, 65535);
            yield return (uint) salt;

            int step = salt & 7;
            // Subtracts the salt modulo 65536, rotates right by salt&7, then XORs with the salt
            // rotated left by 10 within 16 bits.
            int first = high - salt & 65535;
            first = (first >> step | first << 16 - step) & 65535;
            step = (salt >> 6 | salt << 10) & 65535;
            first ^= step;
            yield return (uint) first;

            step = first & 15;
            // Rotates low left by first&15, adds first modulo 65536, then XORs with the salt.
            // DecodeParts undoes these steps in reverse order.
            int second = ((low << step | low >> 16 - step) & 65535) + first & 65535;
            second ^= salt;
            yield return (uint) second;

            step = second & 3;
            int check = first >> step | first << 16 - step;
            check ^= second >> step | second << 16 - step;
            check &= 65535;
            yield return (uint) check;
        }

        private static IEnumerable<int> DecodeParts(long encoded) {
            int check = (int) (encoded & 65535L);
            int second = (int) (encoded >> 16 & 65535L);
            int first = (int) (encoded >> 32 & 65535L);
            int salt = (int) (encoded >> 48 & 65535L);
            int step = second & 3;
            int expected = first >> step | first << 16 - step;
            expected ^= second >> step | second << 16 - step;
            expected &= 65535;
            // An all-zero long passes this check, so default(KYB) decodes to 0.
            if (expected != check) {
                KYB.gi++;
                yield break;
            }
            int value = (second ^ salt) - first & 65535;
            step = first & 15;
            int low = (value >> step | value << 16 - step) & 65535;
            yield return low;

            step = (salt >> 6 | salt << 10) & 65535;
            value = first ^ step;
            step = salt & 7;
            value = (value << step | value >> 16 - step) & 65535;
            int high = value + salt & 65535;
            yield return high;
        }

        private static int Decode(long encoded) {
            int result = 0;
            // Each part enters at bit 16 and is then shifted down, so low ends in bits 0-15 and
            // high in bits 16-31. When no parts are yielded, the result stays 0.
            foreach (int part in KYB.DecodeParts(encoded)) {
                result >>= 16;
                result &= 65535;
                result |= part << 16;
            }
            return result;
        }

        private static System.Random random = new System.Random();

        public static int gi = 0;

        private long encoded;
    }
}
