/*
 * Immutable record pairing a name with a statement index, both fixed at construction.
 */
namespace BrideTo.Core
{
    internal class GotoStmt
    {
        internal string Name { get; }
        internal int StmtIndex { get; }

        internal GotoStmt(string name, int stmtIndex)
        {
            Name = name;
            StmtIndex = stmtIndex;
        }
    }
}
