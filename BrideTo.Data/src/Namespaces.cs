// Namespaces named by using directives of this part that declare nothing the code uses.
namespace BrideTo.Interop.Apl { }
namespace AlbeTix.Member { }
