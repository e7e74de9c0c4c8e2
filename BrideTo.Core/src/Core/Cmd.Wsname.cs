namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Wsname, "CodeBy: Dana", "Done")]
        void OnWsname()
        {
            //
            // Apl.WsName is in "raw" form, such as "1234-5678-90ab" and the file name could be displayed by:
            //     )WSNAME
            //     IS 1234-5678-90ab
            //
            // GetWsname() will return a recorded name that is recorded when the workspace is saved.
            // The recorded name may be inherited from another workspace... however, if a )WSNAME command
            // has been issued, the specified name will become the effective name until the next save.
            //
            if (Args.Length > 0)
            {
                string wasValue = Apl.GetWsname();
                // The name takes effect until the next save.
                Apl.SetWsname(Args.ToString());
                string nowValue = Apl.GetWsname();
                Out("WAS ", wasValue, "\rNOW ", nowValue);
            }
            else
            {
                Out("IS ", Apl.GetWsname());
            }
        }
    }
}
