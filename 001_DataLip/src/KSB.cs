/*
 * Declares KSB, a public interface in namespace A with no members.
 */
namespace A {
    public interface KSB {
    }
}
