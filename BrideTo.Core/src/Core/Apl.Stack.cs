namespace BrideTo.Core;

/// <summary>
/// The value stack the VM instructions work on. ValueStack[StackIndex] is the top; StackIndex is
/// -1 when the stack is empty. Every slot holds one reference (AddRef) to its value: Push takes a
/// reference, PopFree releases it, PopKeep hands it to the caller, who releases it.
/// </summary>
public partial class Apl
{
    internal Aval[] ValueStack = new Aval[256];

    internal int StackIndex = -1;

    /// <summary>Cursors the primitives reuse for the left and right argument (⍳, ∊, ⌽).</summary>
    internal FetchCs LeftFcs { get; } = new FetchCs();

    internal FetchCs RightFcs { get; } = new FetchCs();

    /// <summary>The value shown last (⎕PO); the field holds one reference to it.</summary>
    internal Aval PrevOut;

    /// <summary>The names a method with a tuple result or argument binds them to (CodeBlock method headers).</summary>
    internal Sym MethodRes => SymTab["⍙RES"];

    internal Sym MethodArg => SymTab["⍙ARG"];

    internal void Push(Aval value) => PushNoRef(value?.AddRef());

    internal void PushNull() => PushNoRef(null);

    /// <summary>Pushes a value whose reference the caller hands over.</summary>
    internal void PushNoRef(Aval value)
    {
        if (++StackIndex == ValueStack.Length)
            Array.Resize(ref ValueStack, ValueStack.Length * 2);
        ValueStack[StackIndex] = value;
    }

    /// <summary>Pushes the loop state of an instruction (IpgCon, RedgCon …) as a DT.Other scalar.</summary>
    internal void PushOther(object state) => Push(new Aval(DT.Other) { Values = state });

    internal Aval Peek() => ValueStack[StackIndex];

    internal Aval Peek(int index) => ValueStack[index];

    /// <summary>The value below the top: the right argument of a dyadic instruction.</summary>
    internal Aval PeekRight() => ValueStack[StackIndex - 1];

    internal Aval PopKeep()
    {
        Aval value = ValueStack[StackIndex];
        ValueStack[StackIndex--] = null;
        return value;
    }

    /// <summary>Pops count values; the top of the stack comes first.</summary>
    internal Aval[] PopKeep(int count)
    {
        Aval[] values = new Aval[count];
        for (int i = 0; i < count; i++)
            values[i] = PopKeep();
        return values;
    }

    internal void PopFree() => PopKeep()?.ReleaseRef();

    internal void PopAllVs()
    {
        while (StackIndex >= 0)
            PopFree();
    }

    internal void Replace(Aval value) => Aval.Replace(ref ValueStack[StackIndex], value);

    internal void Replace(int index, Aval value) => Aval.Replace(ref ValueStack[index], value);

    /// <summary>The value of a variable or system variable (⎕ name) for a host; null when it has none.</summary>
    public Aval GetVar(string name, Who who)
    {
        Sym sym = ParseName(name, ParseNameFlags.AllowQuad | ParseNameFlags.Throw);
        return sym.IsVar ? sym.GetAval(this) : null;
    }

    /// <summary>Assigns a variable or system variable for a host; null when done, else the reason it was refused.</summary>
    public string PutVar(string name, Aval value, Who who)
    {
        Sym sym = ParseName(name, ParseNameFlags.AllowQuad);
        if (sym == null)
            return $"Invalid name '{name}'";
        if (sym.HasCode || sym.IsLabel || sym.IsQuad && !sym.IsVar)
            return $"'{name}' is not a variable";
        try
        {
            sym.SetAval(this, value);
            return null;
        }
        catch (AplError e)
        {
            return e.Message;
        }
    }

    /// <summary>Runs an expression on the interpreter's task and waits for its result.</summary>
    internal Aval ExecRes(string expression, Who who, object context, ExStepFlags step = ExStepFlags.None,
        SiReasonFunc reasonFunc = null, Action callbackAction = null, bool ignoreOnOutput = false)
    {
        Executor.ExecAsync(expression, who, context, step, reasonFunc, callbackAction, true, ignoreOnOutput).Wait(out Aval res);
        return res;
    }

    /// <summary>Calls a function on the interpreter's task and waits for its result.</summary>
    internal Aval CallRes(string fnName, Aval left, Aval right, Who who, SiReasonFunc reasonFunc, Action callbackAction = null)
    {
        Executor.CallAsync(fnName, left, right, who, reasonFunc, callbackAction, true).Wait(out Aval res);
        return res;
    }
}
