/*
 * Handles )EDSS. Quad.ValidateEdssArgs checks the argument text and fills the parameter string and
 * the line numbers by ref, and both are then handed to Apl.OnEdSs.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Edit, "CodeBy: Casey", "Need to do unit testing")]
        void OnEdss()
        {
            string parmString = "";
            Aval lineNumbers = null;

            Quad.ValidateEdssArgs(Apl, null, new Aval(Args.ToString()), ")EDSS", ref parmString, ref lineNumbers);

            //
            // This opens the editor and waits for the response.
            //
            Aval response = Apl.OnEdSs(parmString, lineNumbers, ")EDSS");
        }
    }
}
