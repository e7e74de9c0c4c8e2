namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// A name of the workspace. The symbol keeps its current def; localizing swaps in another def and
/// hands back the one it replaced, so UnLocalize on that def can put it back.
/// </summary>
[Serializable]
[Ser]
internal class Sym : ISerializable
{
    protected Sym(SerializationInfo info, StreamingContext context)
        : this(info.GetString("Name")!)
    {
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("Name", Name);
    }

    #region Ser
    // Only the name is written: a def writes its owner, so writing the def here would be circular.
    // SymTab writes the defs and binds them again when it is read.
    internal Sym(Ser ser)
        : this(ser.GetString("Name"))
    {
    }

    internal virtual void GetObjectData(Ser ser)
    {
        ser.AddValue("Name", Name);
    }
    #endregion

    internal Sym(string name)
    {
        Name = name;
        NoValue = new SymDefNoValue(this);
        Def = NoValue;
    }

    internal Sym(string name, SymDef def)
        : this(name)
    {
        Def = def;
        def.SetOwner(this);
    }

    internal string Name { get; }

    internal SymDef Def { get; set; }

    /// <summary>
    /// The def of this name while it has no value; every symbol has its own.
    /// </summary>
    internal SymDef NoValue { get; }

    internal SymKind Kind => Def.Kind;

    internal virtual bool IsQuad => false;

    internal virtual bool IsInit => false;

    internal virtual bool IsDeprecated => false;

    /// <summary>
    /// Number given by ⎕STPTR, 0 until asked for.
    /// </summary>
    internal int Stptr { get; set; }

    internal bool IsVar => Def.IsVar;

    internal bool IsLabel => Def.IsLabel;

    internal bool IsInitLabel => IsInit && IsLabel;

    internal bool HasValue => Def.HasValue;

    internal bool HasCode => Def.HasCode;

    internal Aval? GetAval(Apl apl) => Def.GetAval(apl);

    internal void SetAval(Apl apl, Aval av) => Def.SetAval(apl, av);

    internal void SetAval(Aval av) => Def.SetAval(av);

    internal CodeBlock? GetCodeBlock() => Def.GetCodeBlock();

    /// <summary>
    /// Binds a function to this name. A name holding a variable cannot take a function.
    /// </summary>
    internal void SetCodeBlock(CodeBlock block)
    {
        if (Def.IsVar && Def.HasValue || Def.IsQuad)
        {
            throw new TypeCheckError(Name, "Function");
        }
        Def.ReleaseRef();
        Def = new SymDefFunc(this, block);
    }

    /// <summary>
    /// Drops the value or function of this name; false when its def cannot be erased.
    /// </summary>
    internal bool Erase()
    {
        if (!Def.CanErase)
        {
            return false;
        }
        Def.ReleaseRef();
        Def = NoValue;
        return true;
    }

    /// <summary>
    /// Makes the name local: it starts without a value, and the def it had is returned so that
    /// UnLocalize can restore it.
    /// </summary>
    internal virtual SymDef Localize(Apl apl)
    {
        var prior = Def;
        Def = NoValue;
        return prior;
    }

    /// <summary>
    /// Swaps the def a frame saved for this name with the current one: the current def (for a
    /// system variable, its value) goes into the slot and the saved one comes back. Swapping
    /// twice restores both, whichever way (relocal) it goes.
    /// </summary>
    internal void SwapDef(Apl apl, ref SymDef def, bool relocal)
    {
        SymDef saved = def;
        def = Localize(apl);
        saved.UnLocalize(apl);
    }

    public override string ToString()
    {
        return Name;
    }
}
