/*
 * Turns a talent's DESCRIPTION template into display text. Each {...} placeholder is evaluated as
 * an expression and replaced by the number it produces. First, the text is scanned for brace pairs
 * to collect the placeholders. Then each one gets a ZEB evaluator whose name resolver supplies
 * SKILLLEVEL, POWER and the unit's STA, INT, AGI and STR, and the result is written back into the
 * text.
 */
using System;
using System.Collections.Generic;

namespace A
{
    public sealed class TalentInfo : BLB
    {
        public int TALENT_IDX;

        public string TALENT_NAME = string.Empty;

        public string BUFF = string.Empty;

        public string DESCRIPTION = string.Empty;

        public int TALENT_MAX_LV;

        public int RATE;

        public int COOLDOWN;

        public float POWER;

        public string SPRITE_1_NAME = string.Empty;

        public string SPRITE_2_NAME = string.Empty;

        public string GetDescription(int level)
        {
            // A new default UnitInfo stands in, so STA, INT, AGI and STR take whatever values a
            // fresh UnitInfo holds.
            UnitInfo unitInfo = new UnitInfo();
            return this.GetDescription(level, unitInfo);
        }

        public string GetDescription(int level, UnitInfo unit)
        {
            string text = this.DESCRIPTION;
            List<string> list = new List<string>();
            // Finds each '{' from i, takes everything through the next '}', and resumes after it.
            // The loop ends when no '{' remains. For example, "Deals {POWER*2} damage" yields one
            // entry, "{POWER*2}".
            int i = 0;
            while (i >= 0)
            {
                i = text.IndexOf("{", i);
                if (i >= 0)
                {
                    // If a '{' has no later '}', IndexOf returns -1, so num becomes 0, the length
                    // is negative and Substring throws ArgumentOutOfRangeException.
                    int num = text.IndexOf("}", i) + 1;
                    list.Add(text.Substring(i, num - i));
                    i = num;
                }
            }
            using (List<string>.Enumerator enumerator = list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    // Strips the outer braces, so "{POWER*2}" becomes "POWER*2".
                    string expression = current.Substring(1, current.Length - 2);
                    ZEB evaluator = new ZEB(ZKB.B(), expression);
                    evaluator.B(new URB(delegate(string name)
                    {
                        // Names match case-insensitively through ToUpper. Any other name makes the
                        // resolver return null.
                        switch (name.ToUpper())
                        {
                            case "SKILLLEVEL":
                                // The lambdas capture level, this and unit, and read them when the
                                // evaluator calls them, not when they are created.
                                return new TRB(() => (float)level);
                            case "POWER":
                                return new TRB(() => this.POWER);
                            case "STA":
                                return new TRB(() => (float)unit.STAMINA);
                            case "INT":
                                return new TRB(() => (float)unit.INTELLIGENCE);
                            case "AGI":
                                return new TRB(() => (float)unit.AGILITY);
                            case "STR":
                                return new TRB(() => (float)unit.STRENGTH);
                        }
                        return null;
                    }));
                    float num2 = evaluator.B();
                    // Replace changes every occurrence, so a repeated placeholder is fully
                    // replaced on its first pass. For example, if evaluation gives 30,
                    // "{SkillLevel*10}%" becomes "30%". The number's format follows the current
                    // culture.
                    text = text.Replace(current, num2.ToString());
                }
            }
            return text;
        }
    }
}
