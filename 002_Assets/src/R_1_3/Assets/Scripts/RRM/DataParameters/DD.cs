/*
 * Groups a readiness flag, an error type, an SC and a WC.
 */
using A;

namespace A
{
    sealed class DD
    {
        public bool isReady;

        public RRM_ERROR_TYPE error_type;

        public SC sc;

        public WC wc;
    }
}
