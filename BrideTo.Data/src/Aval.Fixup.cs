using BrideTo.Interop.Apl;
using Containers = System.Collections.Generic;
using Linq = System.Linq.Expressions;
using Reflection = System.Reflection;
using Diagnostics = System.Diagnostics;
using Runtime = System.Runtime;
using Serial = System.Runtime.Serialization;

namespace BrideTo.Data {
}
