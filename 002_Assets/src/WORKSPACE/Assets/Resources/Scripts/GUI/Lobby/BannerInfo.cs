/*
 * Pairs the two things a lobby banner can stand for.
 */
namespace A {
	public sealed class BannerInfo {
		public ULB NOTI;
		public MMB PP;
	}
}
