namespace BrideTo.Core;

/// <summary>
/// The head of the 32-bit bridge's shared buffer, which the Mmf* primitives of MmfHub read and
/// write: the lock word, the state, the sequence number, the command action and the ⎕-function
/// number (4 + 4 + 8 + 4 + 4 bytes). The arrays (AvalStream) follow it.
/// </summary>
internal static class MmfBufferPrefix
{
    internal const int PrefixLength = 24;
}
