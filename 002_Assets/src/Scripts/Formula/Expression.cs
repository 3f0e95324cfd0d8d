/*
 * Parses an arithmetic text formula into a tree of ISymbol nodes and evaluates it as a float.
 * Construct first replaces each innermost parenthesised group with a generated @n@ name held in a
 * Result. It then splits the remaining text at the rightmost operator of the loosest level and
 * recurses on both sides. Leaves become those named subtrees, shared definitions from Expressions,
 * Dynamic names or ConstValue numbers. Bind asks a Resolver for each Dynamic name, swaps found
 * ones for DynamicFunc and folds constant pairs; Evaluate walks the tree, asking the resolver for
 * names still unbound.
 */
namespace A
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Random = UnityEngine.Random;

    /// <summary>
    /// 수식 하나를 나타냅니다.
    /// </summary>
    public sealed class Expression
    {
        /// <summary>
        /// Combines the two evaluated operands of a BinaryExp; comparisons give 1 for true and 0
        /// for false.
        /// </summary>
        private delegate float BinaryOperator(float l, float r);

        /// <summary>
        /// Top of the parsed tree; Bind replaces it with whatever ISymbol.Bind returns, possibly a
        /// new node such as a folded ConstValue.
        /// </summary>
        public ISymbol root;

        /// <summary>
        /// Operator groups searched by Construct from loosest to tightest: comparisons, then + and
        /// -, then % alone, then * and /.
        /// </summary>
        private static readonly char[] SUB_PLUS = new[] { '+', '-' };
        private static readonly char[] SUB_MULTIPLY = new[] { '*', '/' };
        private static readonly char[] SUB_COMPARE = new[] { '>', '<', '=' };

        public Expression(Expressions super, string exp)
        {
            try
            {
                // '@' is stripped so the text cannot contain a generated @n@ name. A fresh Result
                // per expression starts its counter and local names empty.
                root = Construct(exp.Replace("@", string.Empty), new Result(super));
            }
            catch (Exception ex)
            {
              // Logs the formula text that failed to parse and rethrows, so no Expression is built
              // from it.
              GameLog.Print(exp);
                throw ex;
            }
        }

        public Expression(Expressions super, string exp, Resolver dynamic) : this(super, exp)
        {
            // Names that dynamic knows are fixed now; the rest stay as Dynamic nodes and are
            // looked up again on each Evaluate.
            root = root.Bind(dynamic);
        }

        /// <summary>
        /// Mathf.Approximately makes nearly equal floats count as equal.
        /// </summary>
        private static readonly BinaryOperator OP_SAME = ((l, r) => (Mathf.Approximately(l, r) ? 1f : 0f));
        private static readonly BinaryOperator OP_GRATER = ((l, r) => (l > r ? 1f : 0f));
        private static readonly BinaryOperator OP_LESS = ((l, r) => (l < r ? 1f : 0f));
        private static readonly BinaryOperator PLUS = ((l, r) => (l + r));
        private static readonly BinaryOperator MINUS = ((l, r) => (l - r));
        private static readonly BinaryOperator MULT = ((l, r) => (l * r));
        private static readonly BinaryOperator DIV = ((l, r) => (l / r));
        /// <summary>
        /// Both sides are rounded to the nearest int first, so 7.6 % 3.2 is 8 % 3 = 2; a right side
        /// rounding to 0 throws DivideByZeroException.
        /// </summary>
        private static readonly BinaryOperator MOD = ((l, r) => (Mathf.RoundToInt(l) % Mathf.RoundToInt(r)));

        /// <summary>
        /// Scratch bytes shared by every ConstValue; each Evaluate overwrites them and then reads
        /// them back as a float.
        /// </summary>
        public static byte[] Buffer = new byte[4];

        public void Bind(Resolver resolver)
        {
            root = root.Bind(resolver);
        }

        public float Evaluate()
        {
            // This resolver answers null for every name, so any unbound Dynamic evaluates to 0.
            return root.Evaluate(delegate(string data)
            {
                return null;
            });
        }

        public float Evaluate(Resolver resolver)
        {
            return root.Evaluate(resolver);
        }

        public float Evaluate(float static_value)
        {
            return root.Evaluate(delegate(string data)
            {
                // Dynamic lowercases names before asking, so the formula may also write ORI or
                // Ori.
                if (data == "ori")
                    return new ResolverFunc(delegate() { return static_value; });
                return null;
            });
        }

        public int EvaluateInt()
        {
            // FloorToInt rounds toward negative infinity: 2.7 gives 2 and -2.5 gives -3.
            return Mathf.FloorToInt(Evaluate());
        }

        public int EvaluateInt(Resolver resolver)
        {
            return Mathf.FloorToInt(Evaluate(resolver));
        }

        public int EvaluateInt(int static_value)
        {
            return Mathf.FloorToInt(Evaluate((float)static_value));
        }

    
        /// <summary>
        /// True when the nearest non-space character before index is an operator, so the sign
        /// belongs to the following operand, as the '-' in "3*-2".
        /// </summary>
        private static bool IsUnarySign(string body, int index)
        {
            string before = body.Substring(0, index).TrimEnd();
            return before.Length > 0 && "+-*/%".IndexOf(before[before.Length - 1]) >= 0;
        }

        /// <summary>
        /// Empty text yields 0; this also lets a leading sign act as 0 - x.
        /// </summary>
        static ISymbol Construct(string exp, Result symbols)
        {
            string body;
            for (; ; )
            {
                body = exp.Trim();
                if (body.Length == 0)
                    return new ConstValue(0);

                // The first ')' after the first '(' closes an innermost group, and searching back
                // for the last '(' finds its opener: "(1+(2*3))" yields "2*3" first. An unmatched
                // '(' makes the backward search throw, and the constructor logs and rethrows.
                int subOpenStart = body.IndexOf('(');
                if (subOpenStart >= 0)
                {
                    int subOpenEnd = body.IndexOf(')', subOpenStart + 1);
                    subOpenStart = body.LastIndexOf('(', subOpenEnd - 1);

                    string subID = symbols.Get();
                    string subBody = body.Substring(subOpenStart + 1, subOpenEnd - subOpenStart - 1);

                    // The group is replaced by its @n@ name and the loop repeats, removing groups
                    // one at a time, innermost first. The name is registered before any leaf
                    // lookup can need it.
                    exp = body.Substring(0, subOpenStart) + subID + body.Substring(subOpenEnd + 1);
                    symbols.ComeIn(subID, Construct(subBody, symbols));
                }
                else break;
            }

            // Splitting at the rightmost operator groups equal levels to the left, and comparisons
            // split first, so "a+1>b" compares a+1 with b. Only single characters are operators:
            // ">=" splits at '=' and then at '>' separately.
            int separator = body.LastIndexOfAny(SUB_COMPARE);
            if (separator >= 0)
            {
                string left = body.Substring(0, separator);
                string right = body.Substring(separator + 1);

                var valueLeft = Construct(left, symbols);
                var valueRight = Construct(right, symbols);

                BinaryOperator op;
                switch (body[separator])
                {
                    case '>': op = OP_GRATER; break;
                    case '=': op = OP_SAME; break;
                    default: op = OP_LESS; break;
                }
                return new BinaryExp(valueLeft, valueRight, op);
            }

            separator = body.LastIndexOfAny(SUB_PLUS);
            // Signs judged unary are skipped by searching further left. A sign at index 0 ends the
            // loop and splits with an empty left side, so "-5" is 0 - 5. In "3*-2" no binary sign
            // remains, and the text later splits at '*' into 3 and -2.
            while (separator > 0 && IsUnarySign(body, separator))
                separator = body.LastIndexOfAny(SUB_PLUS, separator - 1);
            // "8-2-1" splits at the last '-' into 8-2 and 1, giving 5.
            if (separator >= 0)
            {
                string left = body.Substring(0, separator);
                string right = body.Substring(separator + 1);

                var valueLeft = Construct(left, symbols);
                var valueRight = Construct(right, symbols);

                BinaryOperator op;
                switch (body[separator])
                {
                    case '+': op = PLUS; break;
                    default: op = MINUS; break;
                }

                return new BinaryExp(valueLeft, valueRight, op);
            }

            // % is split before * and /, so it binds looser than them: "7*3%4" is (7*3) % 4 = 1,
            // and "10%4*2" is 10 % (4*2) = 2.
            separator = body.LastIndexOf('%');
            if (separator >= 0)
            {
                string left = body.Substring(0, separator);
                string right = body.Substring(separator + 1);

                var valueLeft = Construct(left, symbols);
                var valueRight = Construct(right, symbols);

                return new BinaryExp(valueLeft, valueRight, MOD);
            }

            separator = body.LastIndexOfAny(SUB_MULTIPLY);
            if (separator >= 0)
            {
                string left = body.Substring(0, separator);
                string right = body.Substring(separator + 1);

                var valueLeft = Construct(left, symbols);
                var valueRight = Construct(right, symbols);

                BinaryOperator op;
                switch (body[separator])
                {
                    case '*': op = MULT; break;
                    default: op = DIV; break;
                }

                return new BinaryExp(valueLeft, valueRight, op);
            }
            
            // A generated @n@ name or a shared definition returns an existing subtree, which can
            // then be part of several trees.
            var management = symbols.Symbol(body);

            if (management != null)
                return management;

            // Text starting with a letter becomes a runtime name; anything else must parse as a
            // float, or float.Parse throws FormatException.
            if (char.IsLetter(body[0]))
                return new Dynamic(body);

            float value = float.Parse(body);
            return new ConstValue(value);

        }

        /// <summary>
        /// 로컬 값 반환자
        /// </summary>
        private sealed class Result
        {
            /// <summary>
            /// 공유 변수
            /// </summary>
            readonly Expressions super;

            /// <summary>
            /// 값들
            /// </summary>
            readonly Dictionary<string, ISymbol> locals = new Dictionary<string, ISymbol>();

            public Result(Expressions super)
            {
                this.super = super;
            }

            /// <summary>
            /// 값을 찾습니다.
            /// </summary>
            /// <param name="id"></param>
            /// <returns></returns>
            public ISymbol Symbol(string id)
            {
                ISymbol value;
                // Generated group names are checked before shared definitions; the result is null
                // when neither has id.
                if (locals.TryGetValue(id, out value))
                    return value;

                return super.Find(id);
            }

            /// <summary>
            /// 값을 추가합니다.
            /// </summary>
            /// <param name="id"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public void ComeIn(string id, ISymbol value)
            {
                // Assigning through the indexer overwrites a repeated id instead of throwing.
                locals[id] = value;
            }

            int i;
            public string Get()
            {
                i++;
                string tx = "@" + i + "@";
                return tx;
            }
        }

        /// <summary>
        /// 이항 연산
        /// </summary>
        private sealed class BinaryExp : ISymbol
        {
            BinaryOperator op;
            ISymbol left;
            ISymbol right;

            public BinaryExp(ISymbol l, ISymbol r, BinaryOperator op)
            {
                left = l;
                right = r;
                this.op = op;
            }

            public float Evaluate(Resolver resolver)
            {
                // Left is evaluated before right, both with the same resolver.
                return op(left.Evaluate(resolver), right.Evaluate(resolver));
            }

            public ISymbol Bind(Resolver resolver)
            {
                // Children are rebound in place, so a subtree reached through Expressions.shared
                // or an @n@ name changes for every tree that holds it.
                left = left.Bind(resolver);
                right = right.Bind(resolver);

                // When both children are constant the pair is folded: binding "2*3" returns a
                // ConstValue of 6, and this node drops out.
                if (left is ConstValue && right is ConstValue)
                    return new ConstValue(Evaluate(resolver));

                return this;
            }
        }

        /// <summary>
        /// 외부 동적 연결 함수
        /// </summary>
        private sealed class DynamicFunc : ISymbol
        {
            ResolverFunc func;

            public DynamicFunc(ResolverFunc resolver)
            {
                func = resolver;
            }

            public float Evaluate(Resolver resolver)
            {
                // The resolver passed at evaluation is ignored; the function captured at Bind time
                // is always called.
                return func();
            }

            public ISymbol Bind(Resolver resolver)
            {
                return this;
            }
        }

        /// <summary>
        /// 외부 동적 변수
        /// </summary>
        private sealed class Dynamic : ISymbol
        {
            string func;

            public Dynamic(string func)
            {
                // Stored lowercased, so resolvers are only ever asked for lowercase names.
                this.func = func.ToLower();
            }

            public float Evaluate(Resolver resolver)
            {
                // Looked up on every evaluation; a name the resolver does not know yields 0.
                var body = resolver(func);
                if (body == null)
                    return 0;
                return body();
            }

            public ISymbol Bind(Resolver resolver)
            {
                // A known name is replaced by a DynamicFunc; an unknown one stays so that a later
                // Bind or Evaluate can still resolve it.
                var body = resolver(func);
                if (body == null)
                    return this;
                return new DynamicFunc(body);
            }
        }

        /// <summary>
        /// 상수
        /// </summary>
        private sealed class ConstValue : ISymbol
        {
            byte[] key;
            byte first;

            /// <summary>
            /// Keeps the float's four bytes XORed with fixed masks instead of the float itself, and
            /// records in first a checksum of the stored bytes.
            /// </summary>
            public ConstValue(float value)
            {
                key = BitConverter.GetBytes(value);
                key[0]^= 50;
                key[1]^= 84;
                key[2]^= 234;
                key[3]^= 241;



                first = (byte)((key[0] ^ key[1]) + (key[2] ^ key[3]));
            }

            public float Evaluate(Resolver resolver)
            {
                // Applying the same masks again restores the original bytes.
                Buffer[0] = (byte)(key[0] ^ 50);
                Buffer[1] = (byte)(key[1] ^ 84);
                Buffer[2] = (byte)(key[2] ^ 234);
                Buffer[3] = (byte)(key[3] ^ 241);

                // Adds the difference between the checksum from construction and one computed now
                // to BattleScript.alpha. key is only written by the constructor, so in this code
                // the difference is 0.
                BattleScript.alpha += (first - (byte)((key[0] ^ key[1]) + (key[2] ^ key[3])));
                return BitConverter.ToSingle(Buffer, 0);
            }
            public ISymbol Bind(Resolver resolver)
            {
                return this;
            }
        }

        /// <summary>
        /// 수식의 구성 요소
        /// </summary>
        public interface ISymbol
        {
            float Evaluate(Resolver resolver);
            /// <summary>
            /// Returns the node to use from now on, either this one or a replacement, so callers
            /// must store the result.
            /// </summary>
            ISymbol Bind(Resolver resolver);
        }
    }

}
