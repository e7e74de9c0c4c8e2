namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Wsid, "CodeBy: Dana", "Done")]
        void OnWsid()
        {
            //
            // Apl.WsName is in "raw" form, such as "1234-5678-90ab" and the file name could be displayed by:
            //     )WSID
            //     IS 1234-5678-90ab
            //
            // GetWsid() will return the "original WSID" that is recorded when the workspace is saved.
            // The original WSID may be inherited from another workspace... however, if a )WSID command
            // has been issued, the specified name will become the effective WSID until the next save.
            //
            if (Args.Length > 0)
            {
                // Both values come from GetWsid, so they show the effective WSID before and after
                // the change.
                string wasValue = Apl.GetWsid(Apl.GetWsname(), true);
                Apl.SetWsid(Args.ToString());
                string nowValue = Apl.GetWsid(Apl.GetWsname(), true);
                Out("WAS ", wasValue, "\rNOW ", nowValue);
            }
            else
            {
                Out("IS ", Apl.GetWsid(Apl.GetWsname(), true));
            }
        }
    }
}
