/*
 * Fetches banlist history from the server: the list of logs for a gameplay, shaped for a
 * drop-down, and the short banlist of one log by id.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class BanlistHistoryService : IBanlistHistoryService
    {
        private readonly HttpClient _httpClient;

        public BanlistHistoryService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<SelectDropDown>> GetBanlistLogs(string gameplay)
        {
            // A null gameplay throws before any request, because Uri.EscapeDataString rejects
            // null.
            return await _httpClient.GetFromJsonAsync<List<SelectDropDown>>($"api/BanlistHistory/GetBanlistLogs/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<ShortBanlist>> GetShortBanlistById(int id)
        {
            return await _httpClient.GetFromJsonAsync<List<ShortBanlist>>($"api/BanlistHistory/GetShortBanlistById/{id}");
        }
    }
}
