/*
 * ⎕MAGIC and ⎕MAGIC0 each register their QDef with apl.DefineMagicFunc, giving the function source
 * as CR-LF-separated lines. ⎕MAGIC echoes its arguments, and ⎕MAGIC0 returns a fixed message.
 */
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
    [DevStatus(Q.MAGIC, "Experimental feature", ws: 8)]
    internal static void MAGIC(Apl apl, QDef qdef)
    {
		apl.DefineMagicFunc(qdef,
"res←left ⎕MAGIC right\r\n" +
"res←'You called ⎕MAGIC'\r\n" +
":If ⎕dyadic\r\n" +
"   'Left Arg: ' left\r\n" +
":EndIf\r\n" +
"'Right Arg:' right\r\n");
	}

	[DevStatus(Q.MAGIC0, "Experimental feature", ws: 22)]
	internal static void MAGIC0(Apl apl, QDef qdef)
	{
		apl.DefineMagicFunc(qdef,
"res←⎕MAGIC0\r\n" +
"res←'You called ⎕MAGIC0'\r\n");
	}

}
