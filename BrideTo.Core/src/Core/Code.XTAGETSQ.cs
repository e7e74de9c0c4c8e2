/*
 * Declares the XTAGETSQ code type, which holds a single symbol in its private sym field.
 */
namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XTAGETSQ, "CodeBy: Alex", "Done")]
    internal partial class XTAGETSQ : Code
    {
        private Sym sym;
    }
}
