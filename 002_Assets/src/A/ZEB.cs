using System;

namespace A
{
    /// <summary>
    /// 스킬·스탯 수식 하나입니다. 변수는 B(URB)로 준 함수에서 찾습니다.
    /// </summary>
    public sealed class ZEB
    {
        private readonly ZKB context;
        private readonly string expression;
        private Func<URB, float> compiled;
        private URB resolver;

        public ZEB(ZKB context, string expression)
        {
            this.context = context;
            this.expression = expression;
        }

        /// <summary>
        /// 변수를 찾을 함수를 정합니다.
        /// </summary>
        public void B(URB resolver)
        {
            this.resolver = resolver;
        }

        /// <summary>
        /// 값을 구합니다.
        /// </summary>
        public float B()
        {
            return Compiled()(resolver);
        }

        /// <summary>
        /// 주어진 함수에서 먼저 변수를 찾고, 없으면 정해 둔 함수에서 찾아 값을 구합니다.
        /// </summary>
        public float gpc(URB first)
        {
            URB own = resolver;
            return Compiled()(delegate(string name)
            {
                TRB variable = first == null ? null : first(name);
                if (variable == null && own != null)
                {
                    variable = own(name);
                }
                return variable;
            });
        }

        public float gpd(URB first)
        {
            return gpc(first);
        }

        /// <summary>
        /// 값을 정수로 구합니다.
        /// </summary>
        public int gpe()
        {
            return (int)B();
        }

        public override string ToString()
        {
            return expression;
        }

        private Func<URB, float> Compiled()
        {
            if (compiled == null)
            {
                compiled = context.C(expression);
            }
            return compiled;
        }
    }
}
