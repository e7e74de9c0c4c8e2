using Reflection = System.Reflection;

#pragma warning disable 419  // ambiguous crefs for lqq, qq, q: step back and use an alternative similar name combo
namespace BrideTo.Data {
}
