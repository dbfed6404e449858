/*
 * Fetches one deck archetype from the server by gameplay id and name.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class ArchetypeService : IArchetypeService
    {
        private readonly HttpClient _httpClient;

        public ArchetypeService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<DeckArchetype> GetArchetypeByGameplayIdAndName(int gameplayId, string name)
        {
            // The name is escaped, so "Blue-Eyes White" travels as Blue-Eyes%20White; a
            // non-success status throws.
            return await _httpClient.GetFromJsonAsync<DeckArchetype>($"api/Archetype/GetArchetypeByGameplayIdAndName/{gameplayId}/{Uri.EscapeDataString(name)}");
        }
    }
}
