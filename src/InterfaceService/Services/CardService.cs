/*
 * Wraps the card read endpoints of the server: card detail pages, cards of a deck, first-N lists,
 * name searches and single cards by id. Each normal-card method has a Rush counterpart that
 * differs only in the route it calls, so the two card pools never mix in one request. Every call
 * is a GET, and a failure status throws HttpRequestException.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class CardService : ICardService
    {
        private readonly HttpClient _httpClient;

        public CardService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<CardDetailModel> GetCardDetailsPage(string name)
        {
            // Names go through Uri.EscapeDataString, e.g. "Dark Magician" becomes Dark%20Magician
            // in the path.
            return await _httpClient.GetFromJsonAsync<CardDetailModel>($"api/Card/GetCardDetailsPage/{Uri.EscapeDataString(name)}");
        }

        public async Task<List<Card>> GetListCardByDeckId(int deckId)
        {
            return await _httpClient.GetFromJsonAsync<List<Card>>($"api/Card/GetListCardByDeckId/{deckId}");
        }

        public async Task<List<Card>> GetNumberOfCard(int count)
        {
            // The count is sent as written, so 20 gives GetNumberOfCard/20; no range check is done
            // here, so 0 or -1 reach the server unchanged.
            return await _httpClient.GetFromJsonAsync<List<Card>>($"api/Card/GetNumberOfCard/{count}");
        }

        public async Task<List<Card>> GetNumberOfRushCard(int count)
        {
            return await _httpClient.GetFromJsonAsync<List<Card>>($"api/Card/GetNumberOfRushCard/{count}");
        }

        public async Task<List<Card>> GetSearchCard(string name)
        {
            return await _httpClient.GetFromJsonAsync<List<Card>>($"api/Card/GetSearchCard/{Uri.EscapeDataString(name)}");
        }

        public async Task<List<Card>> GetSearchRushCard(string name)
        {
            return await _httpClient.GetFromJsonAsync<List<Card>>($"api/Card/GetSearchRushCard/{Uri.EscapeDataString(name)}");
        }

        public async Task<Card> GetSingleCardByCardId(int cardId)
        {
            return await _httpClient.GetFromJsonAsync<Card>($"api/Card/GetSingleCardByCardId/{cardId}");
        }

        public async Task<Card> GetSingleRushCardByCardId(int cardId)
        {
            return await _httpClient.GetFromJsonAsync<Card>($"api/Card/GetSingleRushCardByCardId/{cardId}");
        }
    }
}
