/*
 * Fetches guide topics from the server three ways: those attached to a gameplay, those for an
 * archetype and gameplay pair, and those linked to a deck id.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class GuideService : IGuideService
    {
        private readonly HttpClient _httpClient;

        public GuideService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<GuideTopic>> GetAttachedGuideTopicByGameplay(string gameplay)
        {
            // Every method returns the same List<GuideTopic> shape, and a non-success status
            // throws HttpRequestException.
            return await _httpClient.GetFromJsonAsync<List<GuideTopic>>($"api/Guide/GetAttachedGuideTopicByGameplay/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<GuideTopic>> GetGuideByArchetypeGameplay(string archetype, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<GuideTopic>>($"api/Guide/GetGuideByArchetypeGameplay/{Uri.EscapeDataString(archetype)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<GuideTopic>> GetGuideByDeckId(int deckId)
        {
            return await _httpClient.GetFromJsonAsync<List<GuideTopic>>($"api/Guide/GetGuideByDeckId/{deckId}");
        }
    }
}
