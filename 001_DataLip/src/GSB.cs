/*
 * Lets each implementer return an array of further GSB instances, allowing recursive walks.
 */
namespace A {
    public interface GSB {
        GSB[] C();
    }
}
