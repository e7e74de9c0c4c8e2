/*
 * Describes one indexed node, linking a parser node to a type, a code value, an eos value and a
 * fixup. Head and Tail sub-records are created on first access, so nodes that never use them carry
 * no extra objects. Cond is a value-type pair of flags stored inline in the node.
 */
using System;

namespace BrideTo.Core
{
    internal class ICSNode
    {
        internal int Index;
        internal Parser.Node pnode;
        internal ICSType type;
        internal int code;
        internal int eos;
        internal int fixup = 0;   // table tbl in gen.c
        private NodeHead _head;
        private NodeTail _tail;

        internal ICSNode(int index)
        {
            Index = index;
        }

        public override string ToString()
        {
            // Debug text only; a null pnode or type is rendered as empty text by the
            // interpolation.
            return $"[{Index}] {type} fixup={fixup} code={code} eos={eos} pnode={pnode}";
        }

        /// <summary>
        /// The null-coalescing assignment creates the record once and returns the same instance on
        /// every later access.
        /// </summary>
        internal NodeHead Head { get => _head ?? (_head = new NodeHead()); }
        internal NodeTail Tail { get => _tail ?? (_tail = new NodeTail()); }

        internal class NodeHead
        {
            internal ICSNode pTail;
        }

        internal class NodeTail
        {
            internal ICSNode pPrevTail;

            internal int nStmt;
            internal int nElse;
            internal int nCase;
            internal int nThen;
            internal int nChoose;
            internal int nCond;

            internal int xcTrue;
            internal int xcFalse;
            internal int xcElse;  // then else branch is not defined

            internal bool and;
            internal bool falsenull;
        }

        internal struct NodeCond
        {
            internal bool and;
            internal bool last;
        }

        internal NodeCond Cond;
    }
}
