/*
 * Runs stat assignments: B() splits the text on ';' and newlines, Run finds each statement's
 * operator, evaluates the right side with ZKB against the resolver from B(URB), and writes through
 * the RRB the target lookup returns. Compound operators read the old value through the same
 * resolver, so set it before calling B().
 */
using System;
using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// 스탯을 바꾸는 대입문들입니다("str = str + 10; patt *= 1.1").
    /// 대상은 SRB로, 오른쪽 수식의 변수는 B(URB)로 준 함수에서 찾습니다.
    /// </summary>
    public sealed class PEB
    {
        /// <summary>
        /// Compound operators come before "=", otherwise "str += 10" would match its '=' and name
        /// the target "str +".
        /// </summary>
        private static readonly string[] Operators = { "+=", "-=", "*=", "/=", "=" };

        private readonly ZKB context;
        private readonly string statements;
        private readonly SRB targets;
        private URB resolver;

        public PEB(ZKB context, string statements, SRB targets)
        {
            this.context = context;
            this.statements = statements;
            this.targets = targets;
        }

        public void B(URB resolver)
        {
            this.resolver = resolver;
        }

        /// <summary>
        /// 대입문들을 차례로 실행합니다.
        /// </summary>
        public void B()
        {
            foreach (string statement in (statements ?? string.Empty).Split(new[] { ';', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (statement.Trim().Length == 0)
                {
                    continue;
                }
                Run(statement);
            }
        }

        private void Run(string statement)
        {
            foreach (string op in Operators)
            {
                int at = statement.IndexOf(op, StringComparison.Ordinal);
                // Only each operator's first occurrence is checked; a first '=' that belongs to
                // "==", "<=", ">=" or "!=" is skipped, so "hp <= 1" matches nothing and throws
                // FormatException below.
                if (at <= 0 || (op == "=" && "=!<>".IndexOf(statement[at - 1]) >= 0) || (op == "=" && at + 1 < statement.Length && statement[at + 1] == '='))
                {
                    continue;
                }
                string name = statement.Substring(0, at).Trim();
                RRB target = targets(name);
                if (target == null)
                {
                    throw new KeyNotFoundException("unknown target '" + name + "' in \"" + statement + "\"");
                }
                // Example: "patt *= 1.1" with patt reading 100 evaluates 1.1 here, then writes 100
                // * 1.1 = 110.
                float value = context.C(statement.Substring(at + op.Length))(resolver);
                if (op != "=")
                {
                    TRB current = resolver == null ? null : resolver(name);
                    if (current == null)
                    {
                        throw new KeyNotFoundException("cannot read '" + name + "' in \"" + statement + "\"");
                    }
                    float old = current.B();
                    value = op == "+=" ? old + value : op == "-=" ? old - value : op == "*=" ? old * value : old / value;
                }
                target.B(value);
                // One assignment per statement: the first operator that fits wins.
                return;
            }
            throw new FormatException("not an assignment: \"" + statement + "\"");
        }
    }
}
