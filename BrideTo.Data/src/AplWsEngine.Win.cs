    using System.Runtime.CompilerServices;

namespace BrideTo.Data {
}
