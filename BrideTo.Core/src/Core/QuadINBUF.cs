/*
 * Reads the interpreter's input buffer or passes a string to UpdateInbufBuffer, depending on an
 * optional left code.
 */
using BrideTo.Data;
using BrideTo.WreTools;
using System;

namespace BrideTo.Core  // File: QuadINBUF.cs
{
partial class Quad
{
	[DevStatusAttribute(Q.INBUF, "CodeBy: Sam")]       // CodeBy(Date)  TestBy(Date)
	internal static Aval INBUF(Apl apl, Aval left, Aval right)
	{
		int wh = 1;
		if (left != null) wh = left.GetInt();
		// Code 2 returns the buffer with each newline turned into a carriage return. Only -1, 0
		// and 1 (the default) reach the update.
		if (wh == 2) return Aval.MakeChars(apl.InbufBuffer.Replace('\n', '\r'), true);
		if (wh < -1 || wh > 1) throw new DomainError();
		string cr = right.GetString();
		apl.UpdateInbufBuffer(wh, cr);
		return null;
	}
}
}
