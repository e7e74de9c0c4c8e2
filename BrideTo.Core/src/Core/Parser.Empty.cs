using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using BrideTo.Data;
using BrideTo.Files;
using System.Diagnostics.Tracing;
using AlbeTix.Common.Helpers;
using System.ComponentModel.DataAnnotations;
using System.Numerics;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Bson;

namespace BrideTo.Core
{
    internal partial class Parser
	{
	}
}
