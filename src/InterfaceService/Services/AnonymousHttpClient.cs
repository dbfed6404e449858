/*
 * Builds new HttpClient instances that share only the injected client's base address, so its
 * default headers and message handler are not carried over. The caller owns each returned client.
 */
namespace InterfaceService.Services
{
    public class AnonymousHttpClient : IAnonymousHttpClient
    {
        private readonly HttpClient _httpClient;

        public AnonymousHttpClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public HttpClient CreateAnonymousClient()
        {
            return new HttpClient { BaseAddress = _httpClient.BaseAddress };
        }
    }
}
