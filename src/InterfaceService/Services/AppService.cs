/*
 * Asks the server whether this client's assembly version matches, and supplies a fixed download
 * link for the app without any network call.
 */
using System.Net.Http.Json;

namespace InterfaceService.Services
{
    public class AppService : IAppService
    {
        private const string AppDownloadUrl = "https://apps.example/ygovn";
        private readonly HttpClient _httpClient;

        public AppService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<bool> IsTheSameVersion()
        {
            var clientVersion = typeof(AppService).Assembly.GetName().Version.ToString();
            return await _httpClient.GetFromJsonAsync<bool>($"api/App/IsTheSameVersion/{Uri.EscapeDataString(clientVersion)}");
        }

        public string GetAppDownloadUrl()
        {
            return AppDownloadUrl;
        }
    }
}
