namespace BrideTo.Core;

using AlbeTix.Common;

/// <summary>
/// One interpreter instance: its value stack, state indicator, symbol table, system variables,
/// execution machinery and the objects behind the ⎕ functions. The class is split by theme into
/// the files Apl.&lt;Theme&gt;.cs; this file holds the constructor and what several themes share.
/// </summary>
[Ser]
public partial class Apl
{
    /// <summary>
    /// The hosts (APL64.ClassLibraryServices EngineFactory, AlbeTix.WSEngine Engine) pass their service registry; BrideTo.Core passes
    /// ServiceLocator.Instance (SessToApl's syntax-colouring instance, the Scex generator).
    /// </summary>
    public Apl(IServiceLocator serviceLocator)
    {
        ServiceLocator = serviceLocator;
        Properties = new Properties(this);
        SymTab = new SymTab(this);
        ConStruct = new ConStruct(this);
        // The bottom of the state indicator: depth 0, no previous frame, empty value stack.
        SiRoot = Si = new Si(SiType.FNEOS, this);
        InitExecution();
        InitWorkspace();
    }

    /// <summary>Reads an instance back from a saved workspace; pairs with GetObjectData(Ser).</summary>
    internal Apl(Ser ser)
        : this((IServiceLocator)null)
    {
        ReadObjectData(ser);
    }

    /// <summary>The registry the instance was created with; services are resolved from it.</summary>
    internal IServiceLocator ServiceLocator { get; }

    // Construction steps of the other themes, each written in its own Apl.<Theme>.cs file.
    partial void InitExecution();
    partial void InitWorkspace();
}
