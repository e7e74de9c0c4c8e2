/*
 * Starts a :FOREACH loop in the same way as XCSFOR, but the popped value is wrapped in a
 * SiFrameForEach. Exec pushes that frame and calls its OnFor once. A true result means there is
 * nothing to iterate: the frame is popped straight away and control jumps to codeFalse, the
 * XLeader set earlier through FixupFalse. A false result lets execution continue into the body,
 * and XCSFOREACHEND drives every later pass on that same frame.
 */
namespace BrideTo.Core;

internal partial class Code
{
    [DevStatus(X.XCSFOREACH, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 43)]
    internal class XCSFOREACH : Code
    {
        private Code      codeFalse;
        private Sym[]     names;

        /// <summary>
        /// Drains nameStack completely. Element i of names is the i-th value popped, so a stack
        /// holding three names leaves names with three entries and the stack empty.
        /// </summary>
        internal XCSFOREACH(StackQueue<Sym> nameStack)
        {
            int   nelm = nameStack.Count;
            names      = new Sym[nelm];
            for (int i = 0;  i < nelm;  i++)
                names[i] = nameStack.Pop();
        }

        internal override void Exec(Apl apl)
        {
            apl.Si.CheckFrameDepth("XCSFOREACH", -1);
            // The reference from PopKeep is released in the finally on every path, including when
            // OnFor throws or ends the loop immediately.
            Aval arg = apl.PopKeep();
            try
            {
                var        frame = new SiFrameForEach(names, arg);
                apl.Si.PushFrame(frame);
                if (frame.OnFor(apl))
                {
                    // The frame must be popped before the jump so that no loop frame is left on
                    // apl.Si outside its body.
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
        /// Each loop name is added to the XCHECK as a separate check.
        /// </summary>
        internal override void GatherValenceChecks(XCHECK xcheck)
        {
            foreach (Sym name in names)
                xcheck.AddCheck(name);
        }
        public override string ToString()
        {
            string             comma = "";
            System.Text.StringBuilder str   = new System.Text.StringBuilder($"XCSFOREACH(");
            for (int i = 0;  i < names.Length;   i++)
            {
                str.Append(comma + names[i].Name);
                comma = " ";
            }
            str.Append($") : Begin :FOREACH loop");
            return str.ToString();
        }
        internal override X X => X.XCSFOREACH;

        internal override void FixupFalse(Code target)
        {
            System.Diagnostics.Debug.Assert(target is XLeader);
            codeFalse = target;
        }
        internal override Code GetFalse() => codeFalse;
    }
}
