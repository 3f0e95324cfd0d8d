/*
 * Declares getters for an int, two strings, a GameObject and MSB items.
 */
namespace A {
    using UnityEngine;
    public interface NSB {
        int C();

        string D();

        string E();

        GameObject G();

        MSB[] B();
    }
}
