/*
 * Mutable value type pairing an int index and count with a long total.
 */
using System;

namespace Slots
{
    struct ParameterSlot
    {
        public int Index;

        public int Count;

        public long Total;

        
    }
}
