/*
 * Declares the lookup contract and the set of sources it accepts.
 */
namespace AlbeTix.ExternalConfiguration;

internal interface IExternalConfiguration
{
    string GetProvider(Sources sources);
}

internal enum Sources
{
    Xceed,
    Cete,
    SpreadsheetGear
}
