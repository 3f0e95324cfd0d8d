/*
 * Declares a three-member enum numbered 0, 1 and 3, leaving 2 unnamed.
 */
namespace A {
    public enum DUB {
        B = 0,
        C = 1,
        D = 3,
    }
}
