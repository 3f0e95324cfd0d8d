/*
 * Skill definition whose B and C methods render DESCRIPTION and BURST_DESC. Each {expression} in
 * the text is replaced with the integer that a formula object computes for it. Formulas may name
 * SKILLLEVEL, STA, INT, AGI and STR in any letter case. These resolve to the given skill level and
 * the stats of the given UnitInfo. The single-argument overloads supply a freshly constructed
 * UnitInfo.
 */
using System;
using System.Collections.Generic;

namespace A
{
	public sealed class XNB : BLB
	{
		/// <summary>
		/// Stat names in the text read a newly constructed UnitInfo here, not a real unit.
		/// </summary>
		public string B(int skillLevel)
		{
			UnitInfo unitInfo = new UnitInfo();
			return this.B(skillLevel, unitInfo);
		}

		/// <summary>
		/// First collects every {...} span, then evaluates each one and replaces it. Every "{"
		/// needs a later "}". The scan resumes just past each "}", and stops once IndexOf finds no
		/// further "{" and returns -1.
		/// </summary>
		public string B(int skillLevel, UnitInfo unitInfo)
		{
			string description = this.DESCRIPTION;
			List<string> placeholders = new List<string>();
			int position = 0;
			while (position >= 0)
			{
				position = description.IndexOf("{", position);
				if (position >= 0)
				{
					// end points one past the "}", so the braces are included. Example: in "Heals
					// {STA*2} HP", "{" is at 6 and "}" at 12, so end is 13 and the placeholder is
					// "{STA*2}". The expression then becomes "STA*2".
					int end = description.IndexOf("}", position) + 1;
					placeholders.Add(description.Substring(position, end - position));
					position = end;
				}
			}
			foreach (string placeholder in placeholders)
			{
				string expression = placeholder.Substring(1, placeholder.Length - 2);
				ZEB formula = new ZEB(ZKB.B(), expression);
				// Names are uppercased first, so "skillLevel" matches. Any other name resolves to
				// null. The lambdas capture skillLevel and unitInfo and read them when the formula
				// is evaluated.
				formula.B(new URB(delegate(string variable)
				{
					variable = variable.ToUpper();
					if (variable == "SKILLLEVEL")
					{
						return new TRB(() => skillLevel);
					}
					if (variable == "STA")
					{
						return new TRB(() => unitInfo.STAMINA);
					}
					if (variable == "INT")
					{
						return new TRB(() => unitInfo.INTELLIGENCE);
					}
					if (variable == "AGI")
					{
						return new TRB(() => unitInfo.AGILITY);
					}
					if (variable == "STR")
					{
						return new TRB(() => unitInfo.STRENGTH);
					}
					return null;
				}));
				int value = formula.gpe();
				// Replace swaps every copy at once, so a repeated placeholder is already gone when
				// its later list entry runs.
				description = description.Replace(placeholder, value.ToString());
			}
			return description;
		}

		public int SKILL_IDX;

		public string SKILL_NAME = string.Empty;

		public string DESCRIPTION = string.Empty;

		public string SPRITE_NAME = string.Empty;

		public string BURST_NAME = string.Empty;

		public string BURST_DESC = string.Empty;

		/// <summary>
		/// Defaults to 10. B and C never check skillLevel against it.
		/// </summary>
		public int SKILL_MAX_LV = 10;

		public string SUBTITLE = string.Empty;

		public string C(int skillLevel)
		{
			UnitInfo unitInfo = new UnitInfo();
			return this.C(skillLevel, unitInfo);
		}

		/// <summary>
		/// Mirrors B step for step but reads BURST_DESC, so change the two together.
		/// </summary>
		public string C(int skillLevel, UnitInfo unitInfo)
		{
			string description = this.BURST_DESC;
			List<string> placeholders = new List<string>();
			int position = 0;
			while (position >= 0)
			{
				position = description.IndexOf("{", position);
				if (position >= 0)
				{
					int end = description.IndexOf("}", position) + 1;
					placeholders.Add(description.Substring(position, end - position));
					position = end;
				}
			}
			foreach (string placeholder in placeholders)
			{
				string expression = placeholder.Substring(1, placeholder.Length - 2);
				ZEB formula = new ZEB(ZKB.B(), expression);
				formula.B(new URB(delegate(string variable)
				{
					variable = variable.ToUpper();
					if (variable == "SKILLLEVEL")
					{
						return new TRB(() => skillLevel);
					}
					if (variable == "STA")
					{
						return new TRB(() => unitInfo.STAMINA);
					}
					if (variable == "INT")
					{
						return new TRB(() => unitInfo.INTELLIGENCE);
					}
					if (variable == "AGI")
					{
						return new TRB(() => unitInfo.AGILITY);
					}
					if (variable == "STR")
					{
						return new TRB(() => unitInfo.STRENGTH);
					}
					return null;
				}));
				int value = formula.gpe();
				description = description.Replace(placeholder, value.ToString());
			}
			return description;
		}
	}
}
