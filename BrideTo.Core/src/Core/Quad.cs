/*
 * Adds one internal integer constant, 50, to the partial Quad class.
 */
namespace BrideTo.Core;

internal partial class Quad
{ 
    internal const int KLUDGE_MAX_ENCODING_NAME_LENGTH = 50;
}
