/*
 * Contract for registering plugins and features, given details of the custom version in use.
 */
namespace AlbeTix.Common
{
    public interface IBootstrapper
    {
        void RegisterPluginsAndFeatures(ICustomVersionDetails customVersionDetails);
    }
}
