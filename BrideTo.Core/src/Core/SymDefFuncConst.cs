/*
 * Makes a function def constant. IsConst turns CanErase false in SymDefFunc, so Sym.Erase keeps
 * the name, and both SetAval overloads throw ConstError instead of turning the owner into a
 * variable.
 */
namespace BrideTo.Core;

using BrideTo.Data;
using System.Runtime.Serialization;

/// <summary>
/// A function defined inside another one; it is a local constant of the enclosing function.
/// </summary>
[Serializable]
[Ser]
internal class SymDefFuncConst : SymDefFunc
{
    protected SymDefFuncConst(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    #region Ser
    internal SymDefFuncConst(Ser ser)
        : base(ser)
    {
    }

    internal override void GetObjectData(Ser ser)
    {
        base.GetObjectData(ser);
    }
    #endregion

    internal SymDefFuncConst(Sym owner, CodeBlock block)
        : base(owner, block)
    {
    }

    internal override bool IsConst => true;

    /// <summary>
    /// Both overloads are overridden because the base SetAval(apl, av) calls SetAval(av), and an
    /// assignment through either one must fail.
    /// </summary>
    internal override void SetAval(Apl apl, Aval av)
    {
        throw new ConstError("Constant value cannot be modified");
    }

    internal override void SetAval(Aval av)
    {
        throw new ConstError("Constant value cannot be modified");
    }

    public override string ToString()
    {
        return "Const:" + base.ToString();
    }
}
