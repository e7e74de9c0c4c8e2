namespace BrideTo.Core;

// The semantic actions of the grammar's rules (Init_semantics, index = PN) and the walk-and-emit
// primitives they rest on. They come with the parse tables ("Parser tables and code generation");
// until then each one says so when reached.
internal partial class Parser
{
    internal partial class Wae
    {
        private static NotImplementedException Missing(string what) => new($"Parser.Wae.{what} comes with the parse tables (issue 7)");

        /// <summary>Walks a subtree: runs the semantic action of its rule; returns the action's count.</summary>
        private int Walk(IA b, Node a) => throw Missing(nameof(Walk));

        /// <summary>Appends a code to the statement's code list (codes[0] is the last one emitted).</summary>
        private void Emit(Code code) => throw Missing(nameof(Emit));

        /// <summary>Links the emitted codes into the chain that runs the statement; returns its first code.</summary>
        private Code GetCode() => throw Missing(nameof(GetCode));

        /// <summary>Lets the jumps of a code chain go straight to the codes their targets lead to.</summary>
        internal static Code OptimizeJumpTargets(Code code) => throw Missing(nameof(OptimizeJumpTargets));

        /// <summary>Emits a selective-assignment code and stacks its inverse; pops n inverses.</summary>
        private void EmitXssInv(Code code) => throw Missing(nameof(EmitXssInv));
        private void EmitXssInvPop(int n) => throw Missing(nameof(EmitXssInvPop));

        /// <summary>Checks a name (or dotted name) before code that uses it is emitted.</summary>
        private void Check(Sym sym) => throw Missing(nameof(Check));
        private void Check(SymDef[] syms) => throw Missing(nameof(Check));

        /// <summary>Entry 0 and the start rule have no action.</summary>
        private int waeoops(IA b, Node a) => throw new SystemError($"Parser.Wae: no semantic action for rule {a.pn}");

        private int waenone(IA b, Node a) => throw Missing(nameof(waenone));

        private int waej0200(IA b, Node a) => throw Missing(nameof(waej0200));
        private int waej0500(IA b, Node a) => throw Missing(nameof(waej0500));
        private int waej0600(IA b, Node a) => throw Missing(nameof(waej0600));
        private int waej0700(IA b, Node a) => throw Missing(nameof(waej0700));
        private int waej0800(IA b, Node a) => throw Missing(nameof(waej0800));
        private int waej1100(IA b, Node a) => throw Missing(nameof(waej1100));
        private int waej1400(IA b, Node a) => throw Missing(nameof(waej1400));
        private int waej1600(IA b, Node a) => throw Missing(nameof(waej1600));
        private int waej1700(IA b, Node a) => throw Missing(nameof(waej1700));
        private int waej1800(IA b, Node a) => throw Missing(nameof(waej1800));
        private int waej1900(IA b, Node a) => throw Missing(nameof(waej1900));
        private int waej2000(IA b, Node a) => throw Missing(nameof(waej2000));
        private int waej2100(IA b, Node a) => throw Missing(nameof(waej2100));
        private int waej2300(IA b, Node a) => throw Missing(nameof(waej2300));
        private int waej2400(IA b, Node a) => throw Missing(nameof(waej2400));
        private int waej2500(IA b, Node a) => throw Missing(nameof(waej2500));
        private int waej2600(IA b, Node a) => throw Missing(nameof(waej2600));
        private int waej2700(IA b, Node a) => throw Missing(nameof(waej2700));
        private int waej2800(IA b, Node a) => throw Missing(nameof(waej2800));
        private int waej2900(IA b, Node a) => throw Missing(nameof(waej2900));
        private int waej3000(IA b, Node a) => throw Missing(nameof(waej3000));
        private int waej3100(IA b, Node a) => throw Missing(nameof(waej3100));
        private int waej3200(IA b, Node a) => throw Missing(nameof(waej3200));
        private int waej3300(IA b, Node a) => throw Missing(nameof(waej3300));
        private int waej3500(IA b, Node a) => throw Missing(nameof(waej3500));
        private int waej3600(IA b, Node a) => throw Missing(nameof(waej3600));
        private int waej3700(IA b, Node a) => throw Missing(nameof(waej3700));
        private int waej3750(IA b, Node a) => throw Missing(nameof(waej3750));
        private int waej3800(IA b, Node a) => throw Missing(nameof(waej3800));
        private int waej3900(IA b, Node a) => throw Missing(nameof(waej3900));
        private int waej4000(IA b, Node a) => throw Missing(nameof(waej4000));
        private int waej4100(IA b, Node a) => throw Missing(nameof(waej4100));
        private int waej4300(IA b, Node a) => throw Missing(nameof(waej4300));
        private int waej4400(IA b, Node a) => throw Missing(nameof(waej4400));
        private int waej4500(IA b, Node a) => throw Missing(nameof(waej4500));
        private int waej4600(IA b, Node a) => throw Missing(nameof(waej4600));
        private int waej4700(IA b, Node a) => throw Missing(nameof(waej4700));
        private int waej4800(IA b, Node a) => throw Missing(nameof(waej4800));
        private int waej4900(IA b, Node a) => throw Missing(nameof(waej4900));
        private int waej5000(IA b, Node a) => throw Missing(nameof(waej5000));
        private int waej5100(IA b, Node a) => throw Missing(nameof(waej5100));
        private int waej5200(IA b, Node a) => throw Missing(nameof(waej5200));
    }
}
