/*
 * Fetches character skills for a gameplay id from the server: the distinct skill list, and one
 * entry from a separate no-skill route.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class CharacterService : ICharacterService
    {
        private readonly HttpClient _httpClient;

        public CharacterService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<CharacterSkill>> GetDistinctCharacterSkillByGameplayId(int gameplayId)
        {
            // Both calls take the numeric gameplay id, not a slug, and throw on a non-success
            // status.
            return await _httpClient.GetFromJsonAsync<List<CharacterSkill>>($"api/Character/GetDistinctCharacterSkillByGameplayId/{gameplayId}");
        }

        public async Task<CharacterSkill> GetNoSkillCharacterSkillByGameplayId(int gameplayId)
        {
            return await _httpClient.GetFromJsonAsync<CharacterSkill>($"api/Character/GetNoSkillCharacterSkillByGameplayId/{gameplayId}");
        }
    }
}
