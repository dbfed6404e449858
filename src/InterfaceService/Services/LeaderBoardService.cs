/*
 * Fetches leaderboards from the server, either a number of entries or those of one gameplay.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class LeaderBoardService : ILeaderBoardService
    {
        private readonly HttpClient _httpClient;

        public LeaderBoardService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<LeaderBoard>> GetLeaderBoards(int amount)
        {
            return await _httpClient.GetFromJsonAsync<List<LeaderBoard>>($"api/LeaderBoard/GetLeaderBoards/{amount}");
        }

        /// <summary>
        /// Both overloads share one route template, so GetLeaderBoards("10") and
        /// GetLeaderBoards(10) request the same URL.
        /// </summary>
        public async Task<List<LeaderBoard>> GetLeaderBoards(string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<LeaderBoard>>($"api/LeaderBoard/GetLeaderBoards/{Uri.EscapeDataString(gameplay)}");
        }
    }
}
