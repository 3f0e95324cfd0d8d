using System;
using Xunit;

namespace Tests
{
	// The formula evaluator (A.Expression): a library piece that the game's code does not reach.
	public class FormulaTests
	{
		[Fact]
		public void AFormulaGivesItsValueAndABadOneThrows()
		{
			A.Expressions shared = new A.Expressions("bonus = 5\n# a comment\nrate = bonus * 2");
			// The resolver answers only "level" and gives null for any other name; "Level" in the
			// formulas still gets 4.
			A.Resolver level = name => name == "level" ? () => 4f : (A.ResolverFunc)null;

			// rate = bonus × 2 = 10, so (4 + 3) × 10 = 70; a comparison gives 1 when true (70 >
			// 60) and 0 when false (4 − 1 is not 4).
			Assert.Equal(70f, new A.Expression(shared, "(Level + 3) * rate").Evaluate(level));
			Assert.Equal(1f, new A.Expression(shared, "(Level + 3) * rate > 60").Evaluate(level));
			Assert.Equal(0f, new A.Expression(shared, "Level - 1 = 4").Evaluate(level));
			// 17 % 5 = 2; no resolver is needed when the formula names no outside value.
			Assert.Equal(2f, new A.Expression(shared, "17 % bonus").Evaluate());
			// a negative operand after an operator is a sign, not a subtraction
			Assert.Equal(-6f, new A.Expression(shared, "2 * -3").Evaluate());
			Assert.Equal(5f, new A.Expression(shared, "4 - -1").Evaluate());
			Assert.Throws<FormatException>(() => new A.Expression(shared, "2 + 3x"));
			Assert.ThrowsAny<ArgumentException>(() => new A.Expression(shared, "(2 + 3"));
		}
	}
}
