using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Collections; //ArrayList
using System.Xml.Serialization;

namespace BrideTo.Data {
#pragma warning disable 1591  // ignore missing XML comments - IE, /// <summary>
#pragma warning disable 0649  // ignore field never assigned to 
#pragma warning disable 0169  // ignore field never used
#pragma warning disable 0162  // ignore unreached code 
}
