/*
 * Numbers three character kinds: String 0, Chars 1, ZCs 2.
 */
using System;

namespace BrideTo.Data {
    internal enum CharsType {
        String = 0,
        Chars = 1,
        ZCs = 2,
    }
}
