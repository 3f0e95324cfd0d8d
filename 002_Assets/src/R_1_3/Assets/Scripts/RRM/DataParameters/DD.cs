using A;
using DataBank;

namespace A
{
    sealed class DD
    {
        public bool isReady;

        public RRM_ERROR_TYPE error_type;

        public FD sc;

        public _WC wc;
    }
}
