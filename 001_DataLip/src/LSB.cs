/*
 * Declares LSB, a public generic interface over T with no members.
 */
namespace A {
    public interface LSB<T> {
    }
}
