/*
 * Enum marked Flags whose three members are separate bits, combinable with bitwise OR.
 */
using System;

namespace A
{
    [Flags]
    public enum GK
    {
        C = 1,
        D = 2,
        G = 4,
    }
}
