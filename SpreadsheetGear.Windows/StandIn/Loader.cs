// Stand-in, written by hand: the library's loader of an optional assembly's factory type, which the absent engine holds.
// It loads the named assembly, creates the named type and hands back null (with the error) when either fails.
using System.Reflection;

internal static class __n79b4c289d0be937d5d0bc948<T> where T : class
{
	// The loader's version text that SpreadsheetGear.Windows.WPF's view title shows; without the engine it is not set, so the title stays plain.
	internal static dynamic __nbc987b8a2ef6c371173c3c4c { get; set; }

	internal static T __nd3d5aef8d9089b9a45e08a37(string assemblyName, string typeName, __n566b823c79b794cab1345857 mode, ref Exception error)
	{
		try
		{
			System.Type type = Assembly.Load(assemblyName).GetType(typeName, true);
			return (T)Activator.CreateInstance(type, true);
		}
		catch (Exception e)
		{
			error = e;
			return null;
		}
	}
}
