/*
 * Declares a four-member enum numbered 1 to 4, so default value 0 has no name.
 */
namespace A {
    public enum ZTB {
        B = 1,
        C = 2,
        D = 3,
        E = 4,
    }
}
