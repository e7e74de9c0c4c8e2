using BrideTo.Interop.Apl;
using Runtime = System.Runtime;
using Serial = System.Runtime.Serialization;
using Containers = System.Collections.Generic;
using Reflection = System.Reflection;
using Diagnostics = System.Diagnostics;
using Linq = System.Linq.Expressions;
using Text = System.Text;

namespace BrideTo.Data {
}
