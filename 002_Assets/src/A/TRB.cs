using System;

namespace A
{
    /// <summary>
    /// 수식에서 읽는 변수: 고정값이거나, 읽을 때마다 값을 구하는 함수입니다.
    /// </summary>
    public sealed class TRB
    {
        private readonly Func<float> getter;

        public TRB(float value)
        {
            getter = () => value;
        }

        public TRB(Func<float> getter)
        {
            this.getter = getter;
        }

        public float B()
        {
            return getter();
        }
    }
}
