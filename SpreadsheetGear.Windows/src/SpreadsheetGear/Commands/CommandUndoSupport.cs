using System.Linq;

namespace SpreadsheetGear.Commands
{
	/// <summary>
	/// Possible values to return from  <see cref="Command.UndoSupport"/>.
	/// </summary>
	public enum CommandUndoSupport
	{
		/// <summary>
		/// Command does not support undo, this is the default.
		/// </summary>
		None,
		/// <summary>
		/// This command supports undo. If you return Full, then you are responsible for
		/// adding undo commands to the undo stack. Typically your <see cref="Command.Do"/> method
		/// should add one or more commands to the undo stack.
		/// </summary>
		Full,
		/// <summary>
		/// This command is ignored by undo and does not cause
		/// the undo stack to be cleared.
		/// </summary>
		Ignore,
		/// <summary>
		/// This command cannot be undone: the undo stack is cleared.
		/// </summary>
		Incomplete
	}
}
