/*
 * Queries card name suggestions for a filter string, with separate routes for normal and Rush
 * cards.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class CardSuggestionService : ICardSuggestionService
    {
        private readonly HttpClient _httpClient;

        public CardSuggestionService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<List<CardSuggestion>> SearchCardSuggestion(string filter)
        {
            // An empty filter is not rejected here, and the path then ends right after
            // SearchCardSuggestion/; a null filter throws in Uri.EscapeDataString.
            return await _httpClient.GetFromJsonAsync<List<CardSuggestion>>($"api/CardSuggestion/SearchCardSuggestion/{Uri.EscapeDataString(filter)}");
        }

        public async Task<List<CardSuggestion>> SearchRushCardSuggestion(string filter)
        {
            return await _httpClient.GetFromJsonAsync<List<CardSuggestion>>($"api/CardSuggestion/SearchRushCardSuggestion/{Uri.EscapeDataString(filter)}");
        }
    }
}
