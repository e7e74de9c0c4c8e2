using System.Runtime.Serialization.Formatters;
using System.Runtime.CompilerServices;
using System.IO.Compression;
using System.Numerics;
using System.Diagnostics.CodeAnalysis;
using Containers = System.Collections.Generic;
using Linq = System.Linq.Expressions;
using Reflection = System.Reflection;
using Diagnostics = System.Diagnostics;
using Runtime = System.Runtime;
using Serial = System.Runtime.Serialization;

namespace BrideTo.Data {
}
