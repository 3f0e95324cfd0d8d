/*
 * Extends HSB<T> with an extra getter that returns a Unity GameObject.
 */
namespace A {
    public interface ISB<T> : HSB<T>, GSB {
        UnityEngine.GameObject D();
    }
}
