/*
 * Extends GSB with a getter that returns a value of the type parameter.
 */
namespace A {
    public interface HSB<T0> : GSB {
        T0 B();
    }
}
