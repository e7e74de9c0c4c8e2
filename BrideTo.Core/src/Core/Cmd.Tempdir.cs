/*
 * Handles )TEMPDIR by always throwing DeprecatedFeature with an empty message.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Tempdir, "CodeBy: Robin", "CheckBy: Dana", "Done")]
        void OnTempdir()
        {
            throw new DeprecatedFeature("");
        }
    }
}
