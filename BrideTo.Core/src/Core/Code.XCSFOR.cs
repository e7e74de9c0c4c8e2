/*
 * Starts a :FOR loop. The constructor captures the loop variable names. Exec pops the value to
 * iterate over, wraps it with the names in a SiFrameFor pushed onto apl.Si, and lets the frame's
 * OnFor decide the first step. When OnFor returns true, the loop ends at once: the frame is popped
 * and control jumps to codeFalse, which FixupFalse must already have set to an XLeader. When OnFor
 * returns false, execution falls into the loop body, and XCSFOREND later repeats OnFor on the same
 * frame.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSFOR, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 7)]
    internal class XCSFOR : Code
    {
        private Code      codeFalse;
        private Sym[]     names;

        /// <summary>
        /// Pops every entry of nameStack, so names is filled in pop order and the stack is left
        /// empty.
        /// </summary>
        internal XCSFOR(StackQueue<Sym> nameStack)
        {
            int   nelm = nameStack.Count;
            names      = new Sym[nelm];
            for (int i = 0;  i < nelm;  i++)
                names[i] = nameStack.Pop();
        }

        internal override void Exec(Apl apl)
        {
            apl.Si.CheckFrameDepth("XCSFOR", -1);
            // PopKeep hands over a reference, and the finally releases it even if OnFor throws.
            // The frame therefore cannot rely on this reference after Exec returns.
            Aval arg = apl.PopKeep();
            try
            {
                var        frame = new SiFrameFor(names, arg);
                apl.Si.PushFrame(frame);
                if (frame.OnFor(apl))
                {
                    apl.Si.PopFrame();
                    System.Diagnostics.Debug.Assert(codeFalse is XLeader);
                    apl.CurrCode = codeFalse;
                }
            }
            finally
            {
                arg?.ReleaseRef();
            }
        }
        /// <summary>
        /// Registers each loop variable name with the XCHECK.
        /// </summary>
        internal override void GatherValenceChecks(XCHECK xcheck)
        {
            foreach (Sym name in names)
                xcheck.AddCheck(name);
        }
        /// <summary>
        /// Example: names A and B give "XCSFOR(A B) : Begin :FOR loop", with names separated by
        /// single spaces.
        /// </summary>
        public override string ToString()
        {
            string             comma = "";
            System.Text.StringBuilder str   = new System.Text.StringBuilder($"XCSFOR(");
            for (int i = 0;  i < names.Length;   i++)
            {
                str.Append(comma + names[i].Name);
                comma = " ";
            }
            str.Append($") : Begin :FOR loop");
            return str.ToString();
        }

        internal override X X => X.XCSFOR;
        internal override void FixupFalse(Code target)
        {
            System.Diagnostics.Debug.Assert(target is XLeader);
            codeFalse = target;
        }
        internal override Code GetFalse() => codeFalse;
    }
}
