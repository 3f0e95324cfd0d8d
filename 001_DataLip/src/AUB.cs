/*
 * Declares a four-member enum whose values run from 0 to 3.
 */
namespace A {
    public enum AUB {
        B = 0,
        C = 1,
        D = 2,
        E = 3,
    }
}
