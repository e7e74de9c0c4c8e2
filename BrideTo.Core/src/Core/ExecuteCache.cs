using System.Collections.Generic;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// The compiled blocks of texts run by ⍎ (apl.ExecuteCache) or as callbacks (apl.CallbackCache),
    /// so that a text run again is not compiled again. At most ExecuteCacheLimit texts are kept; the
    /// ones used least recently go first, and a limit of 0 keeps none.
    /// </summary>
    internal class ExecuteCache
    {
        private readonly Apl Apl;
        private readonly Dictionary<string, LinkedListNode<(string Text, CodeBlock Block)>> Blocks = new();
        private readonly LinkedList<(string Text, CodeBlock Block)> Recent = new();

        internal int ExecuteCacheLimit { get; set; } = 1000;

        internal ExecuteCache(Apl apl)
        {
            Apl = apl;
        }

        internal CodeBlock GetCachedExecuteBlock(string text)
        {
            if (Blocks.TryGetValue(text, out var node))
            {
                Recent.Remove(node);
                Recent.AddFirst(node);
                return node.Value.Block;
            }
            CodeBlock block = Apl.ConStruct.DefineExpr(new Chars(text));
            Blocks[text] = Recent.AddFirst((text, block));
            TrimExecuteCache();
            return block;
        }

        internal void TrimExecuteCache()
        {
            while (Recent.Count > ExecuteCacheLimit)
            {
                Blocks.Remove(Recent.Last.Value.Text);
                Recent.RemoveLast();
            }
        }

        internal void ClearExecuteCache()
        {
            Blocks.Clear();
            Recent.Clear();
        }
    }
}
