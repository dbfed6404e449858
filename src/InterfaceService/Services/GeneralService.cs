/*
 * Sends card reports to the server by card id, with separate routes for normal and Rush cards.
 */
namespace InterfaceService.Services
{
    public class GeneralService : IGeneralService
    {
        private readonly HttpClient _httpClient;

        public GeneralService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task SendCardReport(int cardId)
        {
            // The POST has no body; the id in the path is the whole request, and a non-success
            // status throws.
            var response = await _httpClient.PostAsync($"api/General/SendCardReport/{cardId}", null);
            response.EnsureSuccessStatusCode();
        }

        public async Task SendRushCardReport(int cardId)
        {
            var response = await _httpClient.PostAsync($"api/General/SendRushCardReport/{cardId}", null);
            response.EnsureSuccessStatusCode();
        }
    }
}
