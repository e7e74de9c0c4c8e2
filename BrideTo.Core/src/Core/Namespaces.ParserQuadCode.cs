// Namespaces named by using directives of the Parser, Quad and Code files that declare nothing
// those files use (an alias to a namespace or a plain using needs only the namespace to exist).
namespace AlbeTix.Common.Helpers { }
namespace BrideTo.WreTools { }
namespace BrideTo.Common { }
namespace BrideTo.Logger { }
namespace BrideTo.Data.LX { }
namespace BrideTo.Data.W2 { }
namespace BrideTo.Data.SF { }
namespace BrideTo.Data.ArrayOperations.NumOperation { }
namespace DynamicInterop { }
