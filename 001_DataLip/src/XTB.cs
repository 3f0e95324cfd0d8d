/*
 * Declares a five-member enum whose values run from 0 to 4.
 */
namespace A {
    public enum XTB {
        B = 0,
        C = 1,
        D = 2,
        E = 3,
        G = 4,
    }
}
