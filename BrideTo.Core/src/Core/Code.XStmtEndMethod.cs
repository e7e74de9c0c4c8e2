/*
 * Ends a method's frame and pushes a result built from the method's result tokens. A tuple result
 * becomes a nested array with one slot per token, and a single result is the first token's value.
 * A method without a result pushes null. The constructor taking a statement rebuilds it as this
 * end node with a header block, as XStmtEndFunc does.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XStmtEndMethod, "CodeBy: Alex", "Need to resolve some **FIXME** item(s)")]
    internal class XStmtEndMethod : XStmt
    {
        internal CodeBlock? HeaderBlock = null;
        internal XStmtEndMethod(CodeBlock block) : base(block) { }
        internal XStmtEndMethod(XStmt stmt, CodeBlock headerBlock) : base(stmt.Block)
        {
            HeaderBlock = headerBlock;
            SrcOffset = stmt.SrcOffset;
            LineNo = stmt.LineNo;
            NodeIndex = stmt.NodeIndex;
            StmtIndex = stmt.StmtIndex;
            Info = stmt.Info.Clone();
        }
        internal override bool IsEnd => true;
        internal override bool IsPersist => true;

        internal override void Exec(Apl apl)
        {
            apl.Si.CheckFrameDepth("StmtEndMethod");
            MethodDef mdef = apl.Si.Block.MethodDef!;
            Aval? result = null;
            if (mdef.HasRes)
            {
                if (mdef.HasTupleRes)
                {
                    result = new Aval(DT.Aval, mdef.ResCount).AddRef();
                    AvalArray a = result.AvalValues;
                    int i = 0;
                    // i advances for every token so that each value keeps its token's position;
                    // tokens whose variable has no value leave their slot unset.
                    foreach (HeaderToken token in mdef.ResTokens)
                    {
                        SymDef? resDef = token.Sym?.Def;
                        if (resDef?.HasValue == true)
                        {
                            a[i] = resDef.GetAval(apl);
                        }
                        i++;
                    }
                }
                else
                {
                    SymDef? resDef = mdef.ResTokens[0].Sym?.Def;
                    if (resDef?.HasValue == true)
                    {
                        result = resDef.GetAval(apl).AddRef();
                    }
                }
            }
            try
            {
                apl.PopSi();
                // PushNoRef is called even with a null result, but lafvek runs only when a result
                // exists.
                apl.PushNoRef(result);
                if (result != null)
                {
                    apl.lafvek();
                }
            }
            catch
            {
                // result may be null here when no result was built; it is released only if present.
                result?.ReleaseRef();
                throw;
            }
        }

        internal override X X { get { return X.XStmtEndMethod; } }

        internal override CodeBlock? GetHeader() => HeaderBlock;
    }

}
