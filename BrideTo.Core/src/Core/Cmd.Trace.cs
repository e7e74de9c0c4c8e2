/*
 * )TEST prints a fixed NONCE ERROR notice after calling CheckNotQuadInput, and )TRACE throws
 * NonceError; neither does any other work.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        private void OnTest()
        {
            Apl.CheckNotQuadInput();

            Apl.OnOutput("***\r*** NONCE ERROR: )TEST not implemented in this release\r***");
        }

        [DevStatus(SysCmd.Trace)]
        void OnTrace()
        {
            throw new NonceError("FIXME: Cmd.OnTrace not done");
        }
    }
}
