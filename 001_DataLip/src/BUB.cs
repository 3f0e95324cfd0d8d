/*
 * Declares a five-member enum numbered 1 to 5, so default value 0 has no name.
 */
namespace A {
    public enum BUB {
        B = 1,
        C = 2,
        D = 3,
        E = 4,
        G = 5,
    }
}
