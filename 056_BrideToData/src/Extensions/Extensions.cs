using System.Numerics;
using System.Text;

namespace BrideTo.Data.Extensions;

static public class StringBuilderExtensions
{
	/// <summary>
	/// Always appends a bare LF, never the platform newline, so output is the same on every host.
	/// </summary>
	static public StringBuilder AppendNL(this StringBuilder sb, string value )
	{
		return sb.Append( value ).Append( "\n" );
	}
}


static public class AvalExtensions
{
}
