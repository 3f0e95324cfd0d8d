/*
 * Holds a setter so an assignment statement (PEB) can write its computed float into a target.
 */
using System;

namespace A
{
    /// <summary>
    /// 대입문이 값을 쓰는 곳입니다.
    /// </summary>
    public sealed class RRB
    {
        private readonly Action<float> setter;

        public RRB(Action<float> setter)
        {
            this.setter = setter;
        }

        public void B(float value)
        {
            setter(value);
        }
    }
}
