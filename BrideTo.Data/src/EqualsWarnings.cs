#pragma warning disable 660  // ignore override Equals and GetHashCode for == !=
#pragma warning disable 661

namespace BrideTo.Data {
}
