#define TRAP_ARGS
#define TRAP_BADDATA
#define TRAP_BADTYPE
#define TRAP_EMPTY
#define TRAP_ERROR
#define TRAP_LENGTH
#define TRAP_NOTNUM
#define TRAP_NULLCHARS
#define TRAP_INT
using System;
using BrideTo.Data;
using BrideTo.WreTools;

namespace BrideTo.Core  // File: QuadIO.cs
{
using Q64 = Func<Apl, Aval, Aval, Aval>;

partial class Quad
{
	[DevStatusAttribute(Q.IO, "CodeBy: Robin", "Done", "TestBy: Kim")]       // CodeBy(Date)  TestBy(Date)
	internal static Aval IO(Apl apl)
	{
		return new Aval(apl.QuadIO);
	}

	/// <summary>
	/// Index origin accepts only 0 or 1, and any other value raises a DOMAIN ERROR.
	/// </summary>
	internal static void IO(Apl apl, Aval av)
	{
		// NOTE: IO is the lone exception that 1 0 are good, other ⎕names
		//       have additional restrictions
		int val = Num.getis(av);
		if (val == 1 || val == 0)
		{
			apl.QuadIO = val;
		}
		else
		{
			throw new DomainError();
		}
	}

	internal static SymQuad IO(string name, QDef qdef)
	{
		return new SymQuadIO(name, new SymDefQuadVar(qdef) as SymDef);
	}
}
}
