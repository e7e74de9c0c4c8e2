/*
 * Stands for the end of a try block in the xcode stream. It reports X.XCSTRYEND, prints as its
 * name, and raises a SystemError when executed.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSTRYEND, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 7)]
    internal class XCSTRYEND : Code
    {
        internal XCSTRYEND()
        {
        }

        internal override void Exec(Apl apl)
        {
            throw new SystemError("Code.XCSTRYEND not implemented");
        }
        public override string ToString() => "XCSTRYEND";
        internal override X X          => X.XCSTRYEND;
    }
}
