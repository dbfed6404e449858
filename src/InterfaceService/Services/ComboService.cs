/*
 * Reads combos from the server by archetype and gameplay, by deck or by id, and saves a combo.
 * Reads are GETs; SaveCombo posts the combo as JSON and returns the server's version of it.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class ComboService : IComboService
    {
        private readonly HttpClient _httpClient;

        public ComboService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<Combo> GetBreakDownComboByArchetypeGameplay(string archetype, string gameplay)
        {
            // Returns one combo from the breakdown route, while GetComboByArchetypeGameplay
            // returns a list for the same pair.
            return await _httpClient.GetFromJsonAsync<Combo>($"api/Combo/GetBreakDownComboByArchetypeGameplay/{Uri.EscapeDataString(archetype)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<Combo>> GetComboByArchetypeGameplay(string archetype, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<Combo>>($"api/Combo/GetComboByArchetypeGameplay/{Uri.EscapeDataString(archetype)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<Combo>> GetComboByDeckId(int deckId)
        {
            return await _httpClient.GetFromJsonAsync<List<Combo>>($"api/Combo/GetComboByDeckId/{deckId}");
        }

        public async Task<Combo> GetComboById(int comboId)
        {
            return await _httpClient.GetFromJsonAsync<Combo>($"api/Combo/GetComboById/{comboId}");
        }

        public async Task<Combo> SaveCombo(Combo combo)
        {
            var response = await _httpClient.PostAsJsonAsync("api/Combo/SaveCombo", combo);
            // Throws on a non-success status before the body is read, so a failed save never
            // returns a combo.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<Combo>();
        }
    }
}
