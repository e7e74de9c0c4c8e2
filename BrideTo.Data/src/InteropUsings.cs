using BrideTo.Interop.Apl;
using S = System;

namespace BrideTo.Data {
}
