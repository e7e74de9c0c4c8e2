/*
 * Pairs a symbol with the definition it had before and turns the pair back into a definition for
 * restoring. Both serialization paths write and read the pair under the keys "N" and "D".
 */
namespace BrideTo.Core;

using System;
using System.Runtime.CompilerServices;
using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// A symbol/symdef pair used in defined function suspension frames
/// and dynamic function evaluation that may need to be restored
/// </summary>
[Serializable]
[Ser]
internal class SymLoc : ISerializable
{
    internal Sym? Name;
    internal SymDef? Def;

    protected SymLoc(SerializationInfo info, StreamingContext context)
    {
        Name = (Sym)info.GetValue("N", typeof(Sym))!;
        Def = (SymDef)info.GetValue("D", typeof(SymDef))!;
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("N", Name!);
        info.AddValue("D", Def!);
    }

    #region Ser
    internal SymLoc(Ser ser)
    {
        Name = (Sym)ser.GetValue("N", typeof(Sym))!;
        Def = (SymDef)ser.GetValue("D", typeof(SymDef))!;
    }

    internal void GetObjectData(Ser ser)
    {
        ser.AddValue("N", Name!);
        ser.AddValue("D", Def!);
    }
    #endregion

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal SymLoc(Sym name, SymDef def)
    {
        Name = name;
        Def = def;
    }

    /// <summary>
    /// For a quad symbol whose saved definition is a plain variable, the value is wrapped in a new
    /// SymDefQuadLocal so restoring goes through the quad's QDef. Any other definition is given
    /// Name as owner and returned as is.
    /// </summary>
    internal SymDef? ConvertSymLocToSymDef()
    {
        if (Name!.IsQuad && Def is SymDefVar sdv)
        {
            return new SymDefQuadLocal(Name, sdv.Value);
        }
        Def!.SetOwner(Name);
        return Def;
    }

    public override string ToString()
    {
        return Name!.ToString() + $" Was({Def})";
    }
}
