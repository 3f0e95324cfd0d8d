/*
 * Fixes HSB to SUB and adds a float getter and a GameObject getter.
 */
namespace A {
    public interface JSB : HSB<SUB>, GSB {
        float G();

        UnityEngine.GameObject E();
    }
}
