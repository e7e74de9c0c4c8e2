/*
 * Returns a fixed string for each Sources member through IExternalConfiguration, chosen by a
 * switch over the three enum values.
 */
using AlbeTix.Common;

namespace AlbeTix.ExternalConfiguration
{
    [RegisterAs(Lifespan.Singleton)]
    internal sealed class ExternalConfigurationProvider : IExternalConfiguration
    {
        private string _xceed = "XCEED-LICENSE-KEY-PLACEHOLDER";
        private string _Cete = "CETE-LICENSE-KEY-PLACEHOLDER";
        private string _spreadsheetGear = "SPREADSHEETGEAR-LICENSE-PLACEHOLDER";

        public string GetProvider(Sources source)
        {
            switch(source)
            {
                case Sources.Xceed:
                    return _xceed;
                case Sources.Cete:
                    return _Cete;
                case Sources.SpreadsheetGear:
                    return _spreadsheetGear;
            }
            // Reached only by a value outside the named members, such as a cast integer, and
            // yields an empty string rather than an exception.
            return string.Empty;
        }
    }
}
