/*
 * An interface of seven getters, five returning int and two returning float.
 */
namespace A
{
	public interface ZH
	{
		int B();

		int C();

		int D();

		float E();

		int G();

		int H();

		float I();
	}
}
