/*
 * Declares getters for strings, a Unity GameObject, NXB items and GSB children.
 */
namespace A {
    public interface FSB {
        string[] D();

        string C();

        UnityEngine.GameObject B();

        NXB[] G();

        GSB[] E();
    }
}
