namespace BrideTo.Core;

/// <summary>
/// Thrown after the state indicator or the value stack was changed to redirect execution (an
/// error handler or a branch was set up), so the code that called it leaves the stack alone.
/// </summary>
internal class StackManipulationException : Exception
{
    internal StackManipulationException()
    {
    }
}
