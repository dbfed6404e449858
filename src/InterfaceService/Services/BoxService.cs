/*
 * Fetches pack and box models for a deck, either by an archetype and gameplay pair or by a numeric
 * deck id.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class BoxService : IBoxService
    {
        private readonly HttpClient _httpClient;

        public BoxService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<DeckPackBoxModel>> GetPackBoxModelByArchetypeGameplay(string archetype, string gameplay)
        {
            // Both strings are escaped separately, so a '/' inside either becomes %2F and cannot
            // split the route into extra segments.
            return await _httpClient.GetFromJsonAsync<List<DeckPackBoxModel>>($"api/Box/GetPackBoxModelByArchetypeGameplay/{Uri.EscapeDataString(archetype)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<DeckPackBoxModel>> GetPackBoxModelByDeckId(int deckId)
        {
            return await _httpClient.GetFromJsonAsync<List<DeckPackBoxModel>>($"api/Box/GetPackBoxModelByDeckId/{deckId}");
        }
    }
}
