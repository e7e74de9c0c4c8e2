/*
 * Binds a symbol to the code block of its function and hands kind, patching and symbol remapping
 * on to that block. Both serialization paths write the owner through the base class and then the
 * block.
 */
namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// Def of a defined function or operator; its kind is the kind of its code block.
/// </summary>
[Serializable]
[Ser]
internal class SymDefFunc : SymDef
{
    protected SymDefFunc(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Block = (CodeBlock?)info.GetValue("Block", typeof(CodeBlock));
    }

    public override void GetObjectDef(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectDef(info, context);
        info.AddValue("Block", Block);
    }

    #region Ser
    internal SymDefFunc(Ser ser)
        : base(ser)
    {
        Block = (CodeBlock?)ser.GetValue("Block", typeof(CodeBlock));
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
        ser.AddValue("Block", Block);
    }
    #endregion

    internal SymDefFunc(Sym owner, CodeBlock block)
        : base(owner)
    {
        Block = block;
    }

    internal CodeBlock? Block { get; }

    internal override SymKind Kind => Block!.Kind;

    internal override bool HasCode => true;

    /// <summary>
    /// A def read back with no block counts as damaged; Patch and RemapSym then do nothing.
    /// </summary>
    internal override bool IsDamaged => Block == null;

    /// <summary>
    /// SymDefFuncConst sets IsConst, so Sym.Erase returns false and leaves such a name bound.
    /// </summary>
    internal override bool CanErase => !IsConst;

    internal override CodeBlock? GetCodeBlock()
    {
        return Block;
    }

    internal override void Patch(Apl apl)
    {
        Block?.Patch(apl);
    }

    /// <summary>
    /// Passes the table to the block's RenameSym; a damaged def has nothing to remap.
    /// </summary>
    internal override void RemapSym(SymTab symTab)
    {
        Block?.RenameSym(symTab);
    }

    public override string ToString()
    {
        return $"{base.ToString()}(Fn)";
    }
}
