/*
 * Fetches gameplay video lists from the API, either by archetype and gameplay or by deck id.
 * String arguments are escaped into single path segments, while the int deck id is written as is.
 * A non-success status throws HttpRequestException.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class VideoGameplayService : IVideoGameplayService
    {
        private readonly HttpClient _httpClient;

        public VideoGameplayService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        /// <summary>
        /// Calls a separate endpoint from the next method with the same arguments; which videos
        /// each one returns is decided by the API.
        /// </summary>
        public async Task<List<VideoGameplay>> GetAllVideoGameplayByArchetypeGameplay(string archetype, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<VideoGameplay>>($"api/VideoGameplay/GetAllVideoGameplayByArchetypeGameplay/{Uri.EscapeDataString(archetype)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<VideoGameplay>> GetVideoGameplayByArchetypeGameplay(string archetype, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<VideoGameplay>>($"api/VideoGameplay/GetVideoGameplayByArchetypeGameplay/{Uri.EscapeDataString(archetype)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<VideoGameplay>> GetVideoGameplayByDeckId(int deckId)
        {
            return await _httpClient.GetFromJsonAsync<List<VideoGameplay>>($"api/VideoGameplay/GetVideoGameplayByDeckId/{deckId}");
        }
    }
}
