using System.Numerics;
using System.Text;

namespace BrideTo.Data.Extensions;

static public class StringBuilderExtensions
{
	/// <summary>
	/// Always appends a bare LF, never the platform newline, so output is the same on every host.
	/// </summary>
	static public StringBuilder AppendNL(this StringBuilder sb, string value = null )
	{
		return sb.Append( value ).Append( "\n" );
	}

	static public StringBuilder AppendNL(this StringBuilder sb, StringBuilder value ) => sb.Append( value ).Append( "\n" );

	/// <summary>Drops the last count characters, e.g. the separator written after the last item.</summary>
	static public StringBuilder UnAppend(this StringBuilder sb, int count )
	{
		sb.Length -= count;
		return sb;
	}
}


static public class AvalExtensions
{
}
