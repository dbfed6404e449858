/*
 * Fetches menu selections for a gameplay from the server: the hot menu and the full menu.
 */
using System.Net.Http.Json;
using YGOVN2.Shared.gRPCService;

namespace InterfaceService.Services
{
    public class MenuService : IMenuService
    {
        private readonly HttpClient _httpClient;

        public MenuService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<MenuSelectionV2>> GetHotMenu(string gameplay)
        {
            // The gameplay is escaped into one path segment; null throws before any request, and a
            // non-success status throws after it.
            return await _httpClient.GetFromJsonAsync<List<MenuSelectionV2>>($"api/Menu/GetHotMenu/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<MenuSelectionV2>> GetMenuByGameplaySlug(string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<MenuSelectionV2>>($"api/Menu/GetMenuByGameplaySlug/{Uri.EscapeDataString(gameplay)}");
        }
    }
}
