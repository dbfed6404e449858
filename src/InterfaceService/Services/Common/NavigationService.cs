/*
 * Holds one route, the key "login" mapped to the relative path Account/Login; indexing with any
 * other key throws.
 */
namespace InterfaceService.Services.Common
{
    public class NavigationService : INavigationService
    {
        public IReadOnlyDictionary<string, string> Routes { get; } = new Dictionary<string, string>
        {
            ["login"] = "Account/Login"
        };
    }
}
