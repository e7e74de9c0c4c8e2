namespace BrideTo.Core;

using BrideTo.Data;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

/// <summary>
/// The workspace's names. Looking a name up creates its symbol, without a value, on first use.
/// It is written as the current def of every symbol; each def knows its owner, so reading binds
/// the symbols again.
/// </summary>
[Serializable]
[Ser]
internal class SymTab : ISerializable
{
    protected SymTab(SerializationInfo info, StreamingContext context)
    {
        Bind((SymDef[])info.GetValue("Defs", typeof(SymDef[]))!);
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("Defs", GetDefs());
    }

    #region Ser
    internal SymTab(Ser ser)
    {
        Bind((SymDef[])ser.GetValue("Defs", typeof(SymDef[]))!);
    }

    internal void GetObjectData(Ser ser)
    {
        ser.AddValue("Defs", GetDefs());
    }
    #endregion

    internal SymTab(Apl apl)
    {
        Apl = apl;
    }

    private SymDef[] GetDefs()
    {
        return Table.Values.Select(sym => sym.Def).ToArray();
    }

    private void Bind(SymDef[] defs)
    {
        foreach (var def in defs)
        {
            var sym = def.Owner;
            sym.Def = def is SymDefNoValue ? sym.NoValue : def;
            Table[sym.Name] = sym;
        }
    }

    internal Apl? Apl { get; set; }

    internal Dictionary<string, Sym> Table { get; } = new();

    internal int Count => Table.Count;

    internal Sym this[string name]
    {
        get
        {
            if (!Table.TryGetValue(name, out var sym))
            {
                Table[name] = sym = new Sym(name);
            }
            return sym;
        }
    }

    /// <summary>
    /// The symbol of this table for a symbol of another table. A local that installs or passes a
    /// value is retargeted to this table's symbol; system names belong to no table.
    /// </summary>
    internal Sym RemapSym(Sym sym)
    {
        switch (sym)
        {
            case null:
                return null!;
            case SymInit init:
                init.SetTarget(this[sym.Name]);
                return init;
            case SymPassthru passthru:
                passthru.SetTarget(this[sym.Name]);
                return passthru;
            default:
                return sym.IsQuad ? sym : this[sym.Name];
        }
    }

    internal string[] NameList(bool fns, bool vars, int scope)
    {
        return NameList(fns, vars, false, scope);
    }

    /// <summary>
    /// Names that have a function, a variable with a value, or a label, as seen at the given
    /// scope (0 is the current one).
    /// </summary>
    internal string[] NameList(bool fns, bool vars, bool labels, int scope)
    {
        var names = new List<string>();
        foreach (var (name, sym) in Table)
        {
            var def = scope == 0 ? sym.Def : Apl!.SymDefAtScope(sym, scope);
            if (def == null || !def.HasValue)
            {
                continue;
            }
            if (def.IsLabel ? labels : def.HasCode ? fns : def.IsVar && vars)
            {
                names.Add(name);
            }
        }
        return names.ToArray();
    }
}
