namespace BrideTo.Core;

internal partial class Parser
{
    internal partial class Wae
    {
        /// <summary>Whether the walk was asked for any of the given kinds of call.</summary>
        private static bool IsIA(IA b, IA flag) => (b & flag) != 0;

        // The errors a semantic action raises: the caret goes to the node's leftmost token (xa[0],
        // the rule's items being stored in source order).
        private AplError Syntax(Node a, string msg = "") { Caret(a); return new SyntaxError(msg); }
        private AplError Nonce(Node a) { Caret(a); return new NonceError(""); }
        private AplError Evol(Node a) { Caret(a); return new EvolError(""); }
        private bool EvolNew(Node a) => apl.EvolNew();

        private void Caret(Node a)
        {
            while (a.token == null && a.xa != null && a.xa.Length > 0) a = a.xa[0];
            ptw.cardisp[0] = ptw.cardisp[1] = a.token?.carpos ?? a.carpos;
        }

        // Errors of the inline control structures (⎕CS*): an inconsistency of the parser, or a
        // malformed structure in the source.
        private AplError icsSysErr(string msg) => new SystemError("ICS " + msg);
        private AplError icsSysErr(Node a, string msg) { Caret(a); return icsSysErr(msg); }
        private AplError icsSyntax(string msg) => new SyntaxError(msg);

        /// <summary>Drops the n codes emitted last.</summary>
        private void DeEmit(int n) => codes.RemoveRange(0, n);

        /// <summary>
        /// Whether the n codes emitted last all produce known constants, so the code about to be
        /// emitted can fold them (Code.CanMergeConst).
        /// </summary>
        internal bool CheckPrevConst(int n)
        {
            if (codes.Count < n) return false;
            for (int i = 0; i < n; i++)
                if (codes[i].GetConst() == null) return false;
            return true;
        }

        /// <summary>The constant of the code emitted i+1 codes ago (0: the last one).</summary>
        internal Aval GetPrevConst(int i) => codes[i].GetConst();
    }
}
