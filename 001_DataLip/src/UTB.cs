/*
 * Declares a three-member enum whose values run from 0 to 2.
 */
namespace A {
    public enum UTB {
        B = 0,
        C = 1,
        D = 2,
    }
}
