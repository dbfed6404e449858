/*
 * Exposes a read-only map from route keys to relative page paths.
 */
namespace InterfaceService.Services.Common
{
    public interface INavigationService
    {
        IReadOnlyDictionary<string, string> Routes { get;
        }
    }
}
