/*
 * Declares nineteen enum members numbered consecutively from 0 to 18, leaving no gaps.
 */
namespace A {
    public enum FUB {
        B = 0,
        C = 1,
        D = 2,
        E = 3,
        G = 4,
        H = 5,
        I = 6,
        J = 7,
        K = 8,
        M = 9,
        N = 10,
        O = 11,
        P = 12,
        Q = 13,
        R = 14,
        S = 15,
        U = 16,
        V = 17,
        W = 18,
    }
}
