  using System.Diagnostics.CodeAnalysis;

namespace BrideTo.Data {
}
