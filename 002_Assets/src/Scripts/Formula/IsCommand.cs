/*
 * Parses formula scripts. Expressions reads "name = formula" lines into a shared table of parsed
 * trees. SimpleCommand pairs one formula with a KeyPack delegate chosen by its lowercased
 * left-hand name. Both parse against the same Expressions, so later lines and commands can use
 * names defined earlier. Executing a command evaluates its formula and passes the float to that
 * delegate.
 */
namespace A
{
    using System;
    using System.Collections.Generic;


    /// <summary>
    ///  단순 명령어.
    /// </summary>
    public sealed class SimpleCommand
    {
        readonly KeyPack key;
        readonly Expression exp;

        public SimpleCommand(Expressions shared, string data, Declare scriptByString)
        {
            // Splits at the first '=', so any later '=' stays in the formula as a comparison: "hp
            // = a = b" passes 1 or 0.
            int opIndex = data.IndexOf('=');
            if (opIndex < 0)
            {
                GameLog.Print("Invalid Expression : " + data);
                // With no '=' or an unknown name, the object is still built, with exp (and
                // possibly key) left null.
                return;
            }

            string keyname = data.Substring(0, opIndex).Trim();
            this.key = scriptByString(keyname.ToLower());

            if (key == null)
            {
                GameLog.Print("No Key Found : " + keyname);
                return;
            }

            exp = new Expression(shared, data.Substring(opIndex + 1).Trim());
        }

        public void Bind(Resolver support)
        {
            exp.Bind(support);
        }

        public void Execute(Resolver resolver)
        {
            // The resolver serves only names that are still unbound after Bind.
            key(exp.Evaluate(resolver));
        }

        public void Execute()
        {
            key(exp.Evaluate());
        }
    }


    public sealed class Expressions
    {
        /// <summary>
        ///  공유변수
        /// </summary>
        public readonly Dictionary<string, Expression.ISymbol> shared = new Dictionary<string, Expression.ISymbol>();

        public Expressions()
        {
        }

        public Expressions(string sharedData)
        {
            // Handles both "\r\n" and "\n" endings; empty lines are kept here and skipped by the
            // '=' check.
            var spl = sharedData.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            foreach (var s in spl)
            {
                // Only a '#' in the first column marks a comment.
                if (s.StartsWith("#"))
                    continue;

                int opIndex = s.IndexOf('=');
                if (opIndex < 0)
                    continue;

                string left = s.Substring(0, opIndex).Trim();
                // Parsed against this same instance, so a line can use names from earlier lines; a
                // name defined only later becomes a runtime name if it starts with a letter.
                Expression val = new Expression(this, s.Substring(opIndex + 1).Trim());
                // The name is trimmed but not lowercased, and lookups match case exactly; a
                // repeated name replaces the earlier tree.
                shared[left] = val.root;
            }
        }

        /// <summary>
        /// Null for an unknown id lets Construct fall back to a runtime name or a number.
        /// </summary>
        public Expression.ISymbol Find(string id)
        {
            Expression.ISymbol targetValue;
            if (shared.TryGetValue(id, out targetValue))
                return targetValue;

            return null;
        }



    }


}
