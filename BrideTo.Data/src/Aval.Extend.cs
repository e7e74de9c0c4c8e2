using System.Runtime.CompilerServices;

#pragma warning disable 1720

namespace BrideTo.Data {
}
