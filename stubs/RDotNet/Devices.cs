// Stand-in for the R.NET library (not served): written from its callers, BrideTo.Core's ⎕RNET and AlbeTix.RNet.
// BrideTo.Core's QuadRNET.cs names RDotNet.Devices in a using and calls nothing in it: this type makes the namespace exist.
namespace RDotNet.Devices;

/// <summary>Where R's console text goes; R's own console until the ⎕RNET work needs another.</summary>
internal interface ICharacterDevice
{
}
