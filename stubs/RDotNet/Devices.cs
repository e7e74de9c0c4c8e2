// Stand-in for the R.NET library (not served): written from its callers, 055 BrideTo.Core's ⎕RNET and 019 AlbeTix.RNet.
// 055's QuadRNET.cs names RDotNet.Devices in a using and calls nothing in it: this type makes the namespace exist.
namespace RDotNet.Devices;

/// <summary>Where R's console text goes; R's own console until the ⎕RNET work needs another.</summary>
internal interface ICharacterDevice
{
}
