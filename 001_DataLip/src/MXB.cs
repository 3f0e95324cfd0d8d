/*
 * Declares a two-member enum whose values are 0 and 1.
 */
namespace A {
    public enum MXB {
        B = 0,
        C = 1,
    }
}
