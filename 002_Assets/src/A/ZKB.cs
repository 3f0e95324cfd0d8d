/*
 * Compiles formula text into closures: C runs a recursive-descent Parser whose levels, from ?:
 * through ||, &&, comparison, + -, * / %, ^ and unary down to Primary, each return a Func<URB,
 * float> built from the levels below, and End rejects leftover text. Variables are looked up only
 * when the closure is called with a resolver, so one compiled formula can run against different
 * resolvers. The shared instance from B() supplies the function table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace A
{
    /// <summary>
    /// 스킬·스탯 수식의 문법과 함수 목록입니다. 수식(ZEB)과 대입문(PEB)이 함께 씁니다.
    /// 숫자, 변수(영문·숫자·'_'·'.'), + - * / % ^, 비교(참 1, 거짓 0), &amp;&amp; || !, a ? b : c, 함수 호출을 읽습니다.
    /// </summary>
    public sealed class ZKB
    {
        /// <summary>
        /// Created on the first B() call and reused, so all formulas share one function table.
        /// </summary>
        private static ZKB shared;

        /// <summary>
        /// Matched ignoring case, so MAX and max are one function; argument counts are not checked
        /// while parsing, so "abs()" compiles and fails only when evaluated.
        /// </summary>
        private readonly Dictionary<string, Func<float[], float>> functions;

        public static ZKB B()
        {
            if (shared == null)
            {
                shared = new ZKB();
            }
            return shared;
        }

        /// <summary>
        /// 영웅 얼굴의 prefab (얼굴 번호, 직업): 장비 칸 (ItemController) 이 착용한 영웅을 보여 줍니다.
        /// </summary>
        public static UnityEngine.Object B(int spriteHead, int jobIdx)
        {
            // Example: spriteHead 3 and jobIdx 2 load "Unit/Head/head_3_2"; Resources.Load returns
            // null when no such prefab exists.
            return UnityEngine.Resources.Load("Unit/Head/head_" + spriteHead + "_" + jobIdx, typeof(UnityEngine.GameObject));
        }

        private ZKB()
        {
            // round uses AwayFromZero, so 2.5 gives 3; clamp(15, 0, 10) takes value, low, high and
            // gives 10; log(8, 2) uses the second argument as base and gives 3; if evaluates all
            // three arguments, unlike ?:, which evaluates only the chosen branch.
            functions = new Dictionary<string, Func<float[], float>>(StringComparer.OrdinalIgnoreCase)
            {
                { "min", args => { float v = args[0]; for (int i = 1; i < args.Length; i++) v = Math.Min(v, args[i]); return v; } },
                { "max", args => { float v = args[0]; for (int i = 1; i < args.Length; i++) v = Math.Max(v, args[i]); return v; } },
                { "abs", args => Math.Abs(args[0]) },
                { "floor", args => (float)Math.Floor(args[0]) },
                { "ceil", args => (float)Math.Ceiling(args[0]) },
                { "round", args => (float)Math.Round(args[0], MidpointRounding.AwayFromZero) },
                { "sqrt", args => (float)Math.Sqrt(args[0]) },
                { "pow", args => (float)Math.Pow(args[0], args[1]) },
                { "log", args => args.Length > 1 ? (float)Math.Log(args[0], args[1]) : (float)Math.Log(args[0]) },
                { "log10", args => (float)Math.Log10(args[0]) },
                { "exp", args => (float)Math.Exp(args[0]) },
                { "clamp", args => Math.Max(args[1], Math.Min(args[2], args[0])) },
                { "if", args => args[0] != 0f ? args[1] : args[2] }
            };
        }

        /// <summary>
        /// 수식을 읽어, 변수를 찾는 함수를 받아 값을 구하는 함수로 만듭니다.
        /// </summary>
        internal Func<URB, float> C(string expression)
        {
            // A null formula is read as empty, and an empty formula throws FormatException
            // "unexpected end" from Primary.
            var parser = new Parser(this, expression ?? string.Empty);
            Func<URB, float> result = parser.Expression();
            // Requires the whole text to be consumed, so trailing text is rejected rather than
            // ignored.
            parser.End();
            return result;
        }

        /// <summary>
        /// Runs on each evaluation; a null resolver or unknown name throws KeyNotFoundException,
        /// and a function-backed TRB computes a fresh value per read.
        /// </summary>
        private static float Lookup(URB resolver, string name)
        {
            TRB variable = resolver == null ? null : resolver(name);
            if (variable == null)
            {
                throw new KeyNotFoundException("unknown variable '" + name + "' in formula");
            }
            return variable.B();
        }

        /// <summary>
        /// Reads the text once through the pos cursor; each method consumes its part and returns a
        /// closure over the closures of the parts it read.
        /// </summary>
        private sealed class Parser
        {
            private readonly ZKB owner;
            private readonly string text;
            private int pos;

            public Parser(ZKB owner, string text)
            {
                this.owner = owner;
                this.text = text;
            }

            /// <summary>
            /// Example: for "1 2" Expression stops after "1" at position 1, whitespace is skipped
            /// to 2, and this throws "unexpected '2' at 2".
            /// </summary>
            public void End()
            {
                SkipSpace();
                if (pos < text.Length)
                {
                    throw Error("unexpected '" + text[pos] + "'");
                }
            }

            /// <summary>
            /// Both branches are full Expressions, so "a ? b : c ? d : e" reads as a ? b : (c ? d :
            /// e); any nonzero condition is true, and only the chosen branch runs.
            /// </summary>
            public Func<URB, float> Expression()
            {
                Func<URB, float> cond = Or();
                if (Take("?"))
                {
                    Func<URB, float> yes = Expression();
                    Expect(":");
                    Func<URB, float> no = Expression();
                    return r => cond(r) != 0f ? yes(r) : no(r);
                }
                return cond;
            }

            private Func<URB, float> Or()
            {
                Func<URB, float> left = And();
                while (Take("||"))
                {
                    Func<URB, float> a = left, b = And();
                    // Yields 1 or 0, and || stops early, so b is not evaluated when a is nonzero.
                    left = r => (a(r) != 0f || b(r) != 0f) ? 1f : 0f;
                }
                return left;
            }

            private Func<URB, float> And()
            {
                Func<URB, float> left = Compare();
                while (Take("&&"))
                {
                    Func<URB, float> a = left, b = Compare();
                    left = r => (a(r) != 0f && b(r) != 0f) ? 1f : 0f;
                }
                return left;
            }

            private Func<URB, float> Compare()
            {
                Func<URB, float> a = Sum();
                // Two-character operators are tried first, and a lone "=" means equality like
                // "=="; only one comparison is read, so "a < b < c" leaves "< c" for End to
                // reject.
                foreach (string op in new[] { "<=", ">=", "==", "!=", "<", ">", "=" })
                {
                    if (!Take(op))
                    {
                        continue;
                    }
                    Func<URB, float> b = Sum();
                    switch (op)
                    {
                        case "<=": return r => a(r) <= b(r) ? 1f : 0f;
                        case ">=": return r => a(r) >= b(r) ? 1f : 0f;
                        case "<": return r => a(r) < b(r) ? 1f : 0f;
                        case ">": return r => a(r) > b(r) ? 1f : 0f;
                        case "!=": return r => a(r) != b(r) ? 1f : 0f;
                        default: return r => a(r) == b(r) ? 1f : 0f;
                    }
                }
                return a;
            }

            private Func<URB, float> Sum()
            {
                Func<URB, float> left = Product();
                while (true)
                {
                    // a copies left before left is reassigned; a lambda capturing left itself
                    // would see the new closure and call itself endlessly.
                    Func<URB, float> a = left;
                    if (Take("+"))
                    {
                        Func<URB, float> b = Product();
                        left = r => a(r) + b(r);
                    }
                    else if (Take("-"))
                    {
                        Func<URB, float> b = Product();
                        // Left-associative: "10 - 3 - 2" becomes (10 - 3) - 2 = 5.
                        left = r => a(r) - b(r);
                    }
                    else
                    {
                        return left;
                    }
                }
            }

            private Func<URB, float> Product()
            {
                Func<URB, float> left = Power();
                while (true)
                {
                    Func<URB, float> a = left;
                    if (Take("*"))
                    {
                        Func<URB, float> b = Power();
                        left = r => a(r) * b(r);
                    }
                    else if (Take("/"))
                    {
                        Func<URB, float> b = Power();
                        left = r => a(r) / b(r);
                    }
                    else if (Take("%"))
                    {
                        Func<URB, float> b = Power();
                        // Float remainder keeps the dividend's sign: -7 % 3 gives -1.
                        left = r => a(r) % b(r);
                    }
                    else
                    {
                        return left;
                    }
                }
            }

            private Func<URB, float> Power()
            {
                // The base comes from Unary, so a sign binds tighter than ^: "-2^2" is (-2)^2 = 4.
                Func<URB, float> a = Unary();
                if (Take("^"))
                {
                    // Recursing into Power makes ^ right-associative: "2^3^2" is 2^(3^2) = 512.
                    Func<URB, float> b = Power();
                    return r => (float)Math.Pow(a(r), b(r));
                }
                return a;
            }

            private Func<URB, float> Unary()
            {
                // Signs stack by recursion, so "--3" gives 3; "!" maps zero to 1 and any other
                // value to 0.
                if (Take("-"))
                {
                    Func<URB, float> a = Unary();
                    return r => -a(r);
                }
                if (Take("+"))
                {
                    return Unary();
                }
                if (Take("!"))
                {
                    Func<URB, float> a = Unary();
                    return r => a(r) == 0f ? 1f : 0f;
                }
                return Primary();
            }

            private Func<URB, float> Primary()
            {
                SkipSpace();
                if (pos >= text.Length)
                {
                    throw Error("unexpected end");
                }
                char c = text[pos];
                if (Take("("))
                {
                    Func<URB, float> inner = Expression();
                    Expect(")");
                    return inner;
                }
                if (char.IsDigit(c) || c == '.')
                {
                    int start = pos;
                    // Digits and dots are gathered and parsed with the invariant culture; "1.2.3"
                    // makes float.Parse throw, and "1e3" stops before "e", leaving "e3" for End to
                    // reject.
                    while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
                    {
                        pos++;
                    }
                    float value = float.Parse(text.Substring(start, pos - start), CultureInfo.InvariantCulture);
                    return r => value;
                }
                if (char.IsLetter(c) || c == '_')
                {
                    int start = pos;
                    // Names may contain '.', so "hero.atk" is one variable name handed whole to
                    // the resolver.
                    while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.'))
                    {
                        pos++;
                    }
                    string name = text.Substring(start, pos - start);
                    // A name followed by "(" (spaces allowed) is a call, and an unknown function
                    // is rejected here at parse time.
                    if (Take("("))
                    {
                        Func<float[], float> function;
                        if (!owner.functions.TryGetValue(name, out function))
                        {
                            throw Error("unknown function '" + name + "'");
                        }
                        var args = new List<Func<URB, float>>();
                        // Empty parentheses give zero arguments; each argument is a full
                        // Expression, separated by commas.
                        if (!Take(")"))
                        {
                            do
                            {
                                args.Add(Expression());
                            }
                            while (Take(","));
                            Expect(")");
                        }
                        Func<URB, float>[] argArray = args.ToArray();
                        return r =>
                        {
                            // All arguments are evaluated left to right into a new array on each
                            // call before the function runs.
                            var values = new float[argArray.Length];
                            for (int i = 0; i < argArray.Length; i++)
                            {
                                values[i] = argArray[i](r);
                            }
                            return function(values);
                        };
                    }
                    // true and false, in any case, are the constants 1 and 0, but only when not
                    // followed by "(".
                    if (string.Equals(name, "true", StringComparison.OrdinalIgnoreCase))
                    {
                        return r => 1f;
                    }
                    if (string.Equals(name, "false", StringComparison.OrdinalIgnoreCase))
                    {
                        return r => 0f;
                    }
                    // Any other name is left to Lookup, so an unknown variable only fails when the
                    // formula is evaluated.
                    return r => Lookup(r, name);
                }
                throw Error("unexpected '" + c + "'");
            }

            private void SkipSpace()
            {
                while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                {
                    pos++;
                }
            }

            private bool Take(string token)
            {
                SkipSpace();
                if (string.CompareOrdinal(text, pos, token, 0, token.Length) != 0)
                {
                    return false;
                }
                // '<' 가 '<=' 의 앞부분이거나, '=' 이 '==' 의 앞부분일 때는 긴 쪽으로 읽습니다.
                if (token.Length == 1 && pos + 1 < text.Length && text[pos + 1] == '=' && "<>=!".IndexOf(token[0]) >= 0)
                {
                    return false;
                }
                if (token == "|" || token == "&")
                {
                    return false;
                }
                pos += token.Length;
                return true;
            }

            private void Expect(string token)
            {
                if (!Take(token))
                {
                    throw Error("'" + token + "' expected");
                }
            }

            private FormatException Error(string message)
            {
                // Example: "1 + )" fails in Primary with "unexpected ')' at 4 in formula "1 + )"",
                // the position being the cursor after skipped spaces.
                return new FormatException(message + " at " + pos + " in formula \"" + text + "\"");
            }
        }
    }
}
