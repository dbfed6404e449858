/*
 * Fetches card rulings from the server: all rulings for a card name, or a single ruling by id.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class RullingService : IRullingService
    {
        private readonly HttpClient _httpClient;

        public RullingService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<QARulling>> GetRullings(string cardName)
        {
            // The card name is escaped, so spaces become %20 and a '/' cannot add a path segment.
            return await _httpClient.GetFromJsonAsync<List<QARulling>>($"api/Rulling/GetRullings/{Uri.EscapeDataString(cardName)}");
        }

        public async Task<QARulling> GetSingleRullings(int rullingId)
        {
            return await _httpClient.GetFromJsonAsync<QARulling>($"api/Rulling/GetSingleRullings/{rullingId}");
        }
    }
}
