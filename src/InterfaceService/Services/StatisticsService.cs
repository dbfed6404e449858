/*
 * Reads card and skill usage statistics from the API, keyed by an archetype or a card name
 * together with a gameplay. Each argument goes through Uri.EscapeDataString, so spaces or slashes
 * stay inside one path segment. GetFromJsonAsync throws HttpRequestException on a non-success
 * status and returns null for a JSON null body.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class StatisticsService : IStatisticsService
    {
        private readonly HttpClient _httpClient;

        public StatisticsService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<StatisticsCard>> GetStatisticsCardByArchetypeGameplay(string archetype, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<StatisticsCard>>($"api/Statistics/GetStatisticsCardByArchetypeGameplay/{Uri.EscapeDataString(archetype)}/{Uri.EscapeDataString(gameplay)}");
        }

        /// <summary>
        /// Same request shape as the archetype call, with a card name in the first segment.
        /// </summary>
        public async Task<List<StatisticsCard>> GetStatisticsCardDetail(string cardName, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<StatisticsCard>>($"api/Statistics/GetStatisticsCardDetail/{Uri.EscapeDataString(cardName)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<StatisticsSkill>> GetStatisticsSkillByArchetypeGameplay(string archetype, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<StatisticsSkill>>($"api/Statistics/GetStatisticsSkillByArchetypeGameplay/{Uri.EscapeDataString(archetype)}/{Uri.EscapeDataString(gameplay)}");
        }
    }
}
