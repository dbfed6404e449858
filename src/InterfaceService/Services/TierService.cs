/*
 * Fetches the tier-list change log for one gameplay as a JSON list; the gameplay is escaped into a
 * single path segment, and a non-success status throws.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class TierService : ITierService
    {
        private readonly HttpClient _httpClient;

        public TierService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<TierlistHistory>> GetTierChangeLog(string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<TierlistHistory>>($"api/Tier/GetTierChangeLog/{Uri.EscapeDataString(gameplay)}");
        }
    }
}
