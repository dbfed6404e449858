/*
 * Wraps the deck endpoints of the server and keeps a small per-browser deck list in local storage.
 * Writes (add, delete, edit) are JSON POSTs that throw on a non-success status; reads are GETs
 * with escaped path values. The local list lives under one key shared by every gameplay format,
 * and SetLocalDeck rewrites only the entries of one format, so GetLocalDeck for other formats is
 * unaffected.
 */
using System.Net.Http.Json;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class DeckService : IDeckService
    {
        /// <summary>
        /// Both local methods read and write this single key; renaming it orphans lists already
        /// saved in browsers.
        /// </summary>
        private const string LocalDeckKey = "YGO_LOCAL_DECK";
        private readonly HttpClient _httpClient;
        private readonly ILocalStorage _localStorage;

        public DeckService(HttpClient httpClient, ILocalStorage localStorage)
        {
            _httpClient = httpClient;
            _localStorage = localStorage;
        }

        public async Task<int> AddDeck(Deck deck)
        {
            var response = await _httpClient.PostAsJsonAsync("api/Deck/AddDeck", deck);
            response.EnsureSuccessStatusCode();
            // The result is the int the server writes in the response body.
            return await response.Content.ReadFromJsonAsync<int>();
        }

        public async Task<int> AddDeckBuilder(Deck deck)
        {
            var response = await _httpClient.PostAsJsonAsync("api/Deck/AddDeckBuilder", deck);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<int>();
        }

        public async Task DeleteDeck(Deck deck)
        {
            // Deletion is a POST carrying the whole deck, not a DELETE by id.
            var response = await _httpClient.PostAsJsonAsync("api/Deck/DeleteDeck", deck);
            response.EnsureSuccessStatusCode();
        }

        public async Task<byte[]> DownloadEDODeck(int deckId)
        {
            // The bytes arrive as a JSON string, which System.Text.Json reads into byte[] from
            // base64.
            return await _httpClient.GetFromJsonAsync<byte[]>($"api/Deck/DownloadEDODeck/{deckId}");
        }

        public async Task<byte[]> DownloadYDKDeck(int deckId)
        {
            return await _httpClient.GetFromJsonAsync<byte[]>($"api/Deck/DownloadYDKDeck/{deckId}");
        }

        public async Task EditDeck(Deck deck)
        {
            var response = await _httpClient.PostAsJsonAsync("api/Deck/EditDeck", deck);
            response.EnsureSuccessStatusCode();
        }

        public async Task<List<Deck>> GetDeckByArchetype(string archetype, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<Deck>>($"api/Deck/GetDeckByArchetype/{Uri.EscapeDataString(archetype)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<Deck>> GetDeckByCardName(string cardName, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<Deck>>($"api/Deck/GetDeckByCardName/{Uri.EscapeDataString(cardName)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<Deck>> GetDeckByCharacter(string character, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<Deck>>($"api/Deck/GetDeckByCharacter/{Uri.EscapeDataString(character)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<Deck>> GetDeckByGuide(int guideId, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<Deck>>($"api/Deck/GetDeckByGuide/{guideId}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<Deck> GetDeckById(int deckId)
        {
            return await _httpClient.GetFromJsonAsync<Deck>($"api/Deck/GetDeckById/{deckId}");
        }

        public async Task<List<Deck>> GetDeckBySkill(string skill, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<List<Deck>>($"api/Deck/GetDeckBySkill/{Uri.EscapeDataString(skill)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<Deck>> GetDeckUserProfile(Guid userId)
        {
            // The Guid formats in its hyphenated 36-character form and needs no escaping.
            return await _httpClient.GetFromJsonAsync<List<Deck>>($"api/Deck/GetDeckUserProfile/{userId}");
        }

        public async Task<Deck> GetExampleBreakDownDeck(string archetype, string gameplay)
        {
            return await _httpClient.GetFromJsonAsync<Deck>($"api/Deck/GetExampleBreakDownDeck/{Uri.EscapeDataString(archetype)}/{Uri.EscapeDataString(gameplay)}");
        }

        public async Task<List<Deck>> GetLocalDeck(string gameplaySlug)
        {
            // A missing or empty key yields an empty list, never null.
            var decks = await _localStorage.GetItem<List<Deck>>(LocalDeckKey) ?? new List<Deck>();
            // Entries whose GameplayType or Slug is null only match a null gameplaySlug.
            return decks.Where(c => c.GameplayType?.Slug == gameplaySlug).ToList();
        }

        public async Task SetLocalDeck(string gameplaySlug, List<Deck> decks)
        {
            // One list for every format: each entry keeps the deck's id, its name and the format it belongs to.
            var allDecks = await _localStorage.GetItem<List<Deck>>(LocalDeckKey) ?? new List<Deck>();
            // Removing this format's old entries first means the passed list replaces them instead
            // of adding duplicates.
            allDecks.RemoveAll(c => c.GameplayType?.Slug == gameplaySlug);
            // A null list clears the format.
            foreach (var deck in decks ?? new List<Deck>())
            {
                // Other deck fields are dropped, so GetLocalDeck returns decks holding only these
                // three values. Example: stored [A tcg, B rush], SetLocalDeck("tcg", [C]) stores
                // [B rush, C tcg].
                allDecks.Add(new Deck { Id = deck.Id, Name = deck.Name, GameplayType = new GameplayType { Slug = gameplaySlug } });
            }
            // allDecks is never null here, so the key is always written, even as an empty list,
            // rather than removed.
            await _localStorage.SetItem(LocalDeckKey, allDecks);
        }

        public async Task<List<Deck>> GetStatisticDeckByTournament(int tournamentId)
        {
            return await _httpClient.GetFromJsonAsync<List<Deck>>($"api/Deck/GetStatisticDeckByTournament/{tournamentId}");
        }

        public async Task<List<DeckTournamentsStatistics>> GetTopDeckStatisticResultByTournamentId(int tournamentId)
        {
            return await _httpClient.GetFromJsonAsync<List<DeckTournamentsStatistics>>($"api/Deck/GetTopDeckStatisticResultByTournamentId/{tournamentId}");
        }
    }
}
