/*
 * Fetches gameplay formats from the server: the list to show, and a single one by slug, both as
 * GameplayTypeV2.
 */
using System.Net.Http.Json;
using YGOVN2.Shared.gRPCService;

namespace InterfaceService.Services
{
    public class GameplayService : IGameplayService
    {
        private readonly HttpClient _httpClient;

        public GameplayService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<GameplayTypeV2>> GetShowGamePlay()
        {
            return await _httpClient.GetFromJsonAsync<List<GameplayTypeV2>>("api/Gameplay/GetShowGamePlay");
        }

        public async Task<GameplayTypeV2> GetSingleGameplay(string slug)
        {
            // The slug is escaped, and an empty slug leaves the path ending at GetSingleGameplay/.
            return await _httpClient.GetFromJsonAsync<GameplayTypeV2>($"api/Gameplay/GetSingleGameplay/{Uri.EscapeDataString(slug)}");
        }
    }
}
