/*
 * Passes both constructor arguments unchanged to the 枔 base class.
 */
using 枔 = SpreadsheetGear.Commands.枔;
internal class ViewDataHandler : 枔
{
	internal ViewDataHandler(MouseTracker P_0, SelectionController P_1)
		: base(P_0, P_1)
	{
	}
}
