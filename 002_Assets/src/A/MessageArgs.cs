/*
 * Pairs a name with a list of string arguments.
 */
using System.Collections.Generic;

namespace A
{
    public sealed class MessageArgs : BLB
    {
        public string name = string.Empty;

        public List<string> args;
    }
}
