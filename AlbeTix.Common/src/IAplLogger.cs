/*
 * Logging contract with three severity levels, each taking a format string and its arguments.
 */
namespace AlbeTix.Common
{
    public interface IAplLogger
    {
        void Trace(string format, params object[] args);
        void Info(string format, params object[] args);
        void Error(string format, params object[] args);
    }
}
