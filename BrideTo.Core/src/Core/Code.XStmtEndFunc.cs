/*
 * Ends a function's frame and leaves its result on the stack. If the block's result variable has a
 * value, that value is pushed; otherwise a null is pushed and lafvek is called. The second
 * constructor rebuilds an existing statement as this end node, copying its position fields and
 * line info and attaching a header block.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Code
{
    [DevStatus(X.XStmtEndFunc, "CodeBy: Alex", "Need to resolve some **FIXME** item(s)")]
    internal class XStmtEndFunc : XStmt
    {
        internal CodeBlock? HeaderBlock = null;
        internal XStmtEndFunc(CodeBlock block) : base(block) { }
        internal XStmtEndFunc(XStmt stmt, CodeBlock headerBlock) : base(stmt.Block)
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
            apl.Si.CheckFrameDepth("StmtEndFunc");
            SymDef? resDef = apl.Si.Block.ResName?.Def;
            if (resDef?.HasValue == true)
            {
                // The extra reference keeps the result alive across PopSi and is handed over by
                // PushNoRef. If either call throws, the reference is released before rethrowing.
                Aval result = resDef.GetAval(apl).AddRef();
                // Discard all stacked values
                // PopSi will do NextStmt if SiLink is stopping or tracing
                try
                {
                    apl.PopSi();
                    apl.PushNoRef(result);
                }
                catch
                {
                    result.ReleaseRef();
                    throw;
                }
            }
            else
            {
                apl.PopSi();
                apl.PushNull();
                apl.lafvek();
            }
        }

        internal override X X { get { return X.XStmtEndFunc; } }

        internal override CodeBlock? GetHeader() => HeaderBlock;
    }
}
