using System;
using AlbeTix.Common.Session;
using AlbeTix.Core.Interfaces;
using AlbeTix.Logger;
using BrideTo.Base;
using BrideTo.Core.Cse;
using BrideTo.Core.EditEvents;
using BrideTo.Core.Odbc;
using BrideTo.Core.PDist;
using BrideTo.Core.Scom;
using BrideTo.Core.Skd;
using BrideTo.Core.Sql;
using BrideTo.Core.WSE;
using BrideTo.Core.Xml;
using BrideTo.Data;
using Microsoft.Extensions.Logging;
using RDotNet;

namespace BrideTo.Core;

/// <summary>
/// The objects behind the ⎕ functions that drive components (⎕XML, ⎕SQL…, ⎕ODBC, ⎕SCOM, ⎕PDIST,
/// ⎕SKD, ⎕CSE, ⎕NFE, ⎕RNET, ⎕WSE, ⎕CPC, ⎕WRE, ⎕EDIT events) and the services the host hands over.
/// Services the host does not set are resolved from the interpreter's registry at their first use.
/// </summary>
public partial class Apl
{
    public ILogger Logger { get; set; }

    public ILoggerService LoggerService { get; set; }

    private IOsInfo _osInfo;

    public IOsInfo OsInfo
    {
        get => _osInfo ??= ServiceLocator.Resolve<IOsInfo>();
        set => _osInfo = value;
    }

    public IXLTools XLTools { get; set; }

    private ICseTools _cseTools;

    /// <summary>The ⎕CSE plug-in; one handed in here is attached to this interpreter through a CseAplHost.</summary>
    public ICseTools CseTools { get => _cseTools; set { _cseTools = value; value?.Attach(new CseAplHost(this)); } }

    private IAplSysState _aplSysState;
    private IPfDefns _pfDefns;
    private ICpcObject _cpcObject;
    private IWreObject _wreObject;

    public IAplSysState aplSysState
    {
        get => _aplSysState ??= ServiceLocator.Resolve<IAplSysState>();
        set => _aplSysState = value;
    }

    /// <summary>The function-key definitions (⎕PF).</summary>
    internal IPfDefns pfDefns => _pfDefns ??= ServiceLocator.Resolve<IPfDefns>();

    internal ICpcObject cpcObject
    {
        get => _cpcObject ??= ServiceLocator.Resolve<ICpcObject>();
        set => _cpcObject = value;
    }

    public IWreObject wreObject
    {
        get => _wreObject ??= ServiceLocator.Resolve<IWreObject>();
        set => _wreObject = value;
    }

    public CpcInfo cpcInfo { get; } = new CpcInfo();

    public WseInfo wseInfo { get; } = new WseInfo();

    internal XmlObject xmlObject { get; } = new XmlObject();

    internal SqlObject sqlObject { get; } = new SqlObject();

    internal SqliteObject sqliteObject { get; } = new SqliteObject();

    internal SqlMyObject sqlMyObject { get; } = new SqlMyObject();

    internal SqlDb2Object sqlDb2Object { get; } = new SqlDb2Object();

    internal OdbcObject odbcObject { get; } = new OdbcObject();

    internal PDistObject PDistObject { get; } = new PDistObject();

    internal SkdObject SkdObject { get; } = new SkdObject();

    internal CseObject CseObject { get; } = new CseObject();

    internal Nfe.NfeObject NfeObject { get; } = new Nfe.NfeObject();

    private ScomObject _scomObject;
    private EditEventObject _editEventsObject;
    private ExtContext _extContext;
    private Lazy<WseObject> _wseObject;

    internal ScomObject scomObject => _scomObject ??= new ScomObject { apl = this };

    public EditEventObject editEventsObject => _editEventsObject ??= new EditEventObject { apl = this };

    /// <summary>The interpreter as the external functions of ⎕NA see it.</summary>
    internal ExtContext ExtContext => _extContext ??= new ExtContext(this);

    /// <summary>The R engine of ⎕RNET, null until its InitR action.</summary>
    internal REngine rEngine;

    /// <summary>⎕WSE; its manager is resolved when ⎕WSE is first used.</summary>
    internal Lazy<WseObject> wseObject =>
        _wseObject ??= new Lazy<WseObject>(() => new WseObject(ServiceLocator.Resolve<IWseManager>(), this));

    /// <summary>The name ⎕WSE uses for this interpreter (⎕WSESELF).</summary>
    internal string WseSelf { get; set; } = "";

    /// <summary>⎕IT 'Test': no test is built in.</summary>
    internal Aval It_Test(Apl apl, string name, Aval arg) => throw new NonceError("⎕IT 'Test'");

    // Checks of the settings before ⎕CPC or ⎕WRE creates its project. Each returns the errors
    // found ("" when none) and the object, which a check may have changed.
    public (string cpcRetMsg, ICpcObject cpcObject) ValidateCpcInfoPart1(ICpcObject cpcObject)
    {
        var info = cpcObject.crossPlatformComponentInfo;
        var errors = new System.Text.StringBuilder();
        CheckTarget(errors, cpcObject.CpcWorkspacePath, info.CpcPath, info.CpcNameSameAsWs, info.CpcNameNoExt);
        if (!System.Text.RegularExpressions.Regex.IsMatch(info.ClassName ?? "", @"^[A-Za-z_][A-Za-z0-9_]*$"))
            errors.AppendLine($"The class name \"{info.ClassName}\" is not a C# name.");
        if (info.VersionSameAsFileVersion) info.Version = info.FileVersion;
        if (info.AssemblyVersionSameAsFileVersion) info.AssemblyVersion = info.FileVersion;
        if (info.AssemblyDescriptionSameAsFileDescription) info.Description = info.FileDescription;
        if (info.AssemblyApplicationDescriptionSameAsFileDescription) info.AppDescription = info.FileDescription;
        return (errors.ToString(), cpcObject);
    }

    /// <summary>The second check, once the workspace is saved as it will be packaged: it must be on disk, and its public functions become the component's methods.</summary>
    public (string cpcRetMsg, ICpcObject cpcObject) ValidateCpcInfoPart2(ICpcObject cpcObject)
    {
        cpcObject.PublicFunctionDefinitions = Quad.GetPublicDefs(this);
        return (File.Exists(cpcObject.CpcWorkspacePath) ? "" : $"The workspace is not saved: {cpcObject.CpcWorkspacePath}", cpcObject);
    }

    public (string wreRetMsg, IWreObject wreObject) ValidateWreInfoPart1(IWreObject wreObject)
    {
        var info = wreObject.windowsRuntimeExecutableInfo;
        var errors = new System.Text.StringBuilder();
        CheckTarget(errors, wreObject.WreWorkspacePath, info.RuntimeExePath, info.RuntimeExecutableNameSameAsWs, info.RuntimeExecutableNameNoExt);
        if (info.SignWre && string.IsNullOrWhiteSpace(info.SignCommand))
            errors.AppendLine("Signing needs a sign command.");
        if (info.VersionSameAsFileVersion) info.Version = info.FileVersion;
        if (info.AssemblyVersionSameAsFileVersion) info.AssemblyVersion = info.FileVersion;
        if (info.AssemblyDescriptionSameAsFileDescription) info.Description = info.FileDescription;
        if (info.AssemblyApplicationDescriptionSameAsFileDescription) info.AppDescription = info.FileDescription;
        return (errors.ToString(), wreObject);
    }

    public (string wreRetMsg, IWreObject wreObject) ValidateWreInfoPart2(IWreObject wreObject) =>
        (File.Exists(wreObject.WreWorkspacePath) ? "" : $"The workspace is not saved: {wreObject.WreWorkspacePath}", wreObject);

    /// <summary>What ⎕CPC and ⎕WRE both need: a saved workspace, an existing target folder and a name for what is made.</summary>
    private static void CheckTarget(System.Text.StringBuilder errors, string wsPath, string targetFolder, bool nameSameAsWs, string name)
    {
        if (string.IsNullOrWhiteSpace(wsPath))
            errors.AppendLine("The workspace has no name: save it first.");
        if (string.IsNullOrWhiteSpace(targetFolder) || !Directory.Exists(targetFolder))
            errors.AppendLine($"The target folder does not exist: {targetFolder}");
        if (!nameSameAsWs && string.IsNullOrWhiteSpace(name))
            errors.AppendLine("A name is required.");
    }
}
