/*
 * Fetches the newest top decks for one gameplay as a JSON list; the gameplay is escaped into one
 * path segment, and a non-success status throws.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class TopDeckService : ITopDeckService
    {
        private readonly HttpClient _httpClient;

        public TopDeckService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<Deck>> GetTopDeckNew(string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<Deck>>($"api/TopDeck/GetTopDeckNew/{Uri.EscapeDataString(gameplay)}");
        }
    }
}
