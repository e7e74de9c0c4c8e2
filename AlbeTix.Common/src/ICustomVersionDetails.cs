/*
 * Supplies the type names that a custom version marks as excluded.
 */
namespace AlbeTix.Common
{
    public interface ICustomVersionDetails
    {
        string[] ExcludedTypeNames { get; }
    }
}
