/*
 * Contract for obtaining an HttpClient separate from the injected, configured one.
 */
namespace InterfaceService.Services
{
    public interface IAnonymousHttpClient
    {
        HttpClient CreateAnonymousClient();
    }
}
