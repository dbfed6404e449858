/*
 * Contract for deck writes, deck downloads, deck lookups by many keys and a per-format local deck
 * list.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IDeckService
    {
        /// <summary>
        /// Both add methods return an int produced by the save.
        /// </summary>
        Task<int> AddDeck(Deck deck);
        Task<int> AddDeckBuilder(Deck deck);
        Task DeleteDeck(Deck deck);
        /// <summary>
        /// Downloads return a byte array for one deck id, with one method each for EDO and YDK.
        /// </summary>
        Task<byte[]> DownloadEDODeck(int deckId);
        Task<byte[]> DownloadYDKDeck(int deckId);
        Task EditDeck(Deck deck);
        Task<List<Deck>> GetDeckByArchetype(string archetype, string gameplay);
        Task<List<Deck>> GetDeckByCardName(string cardName, string gameplay);
        Task<List<Deck>> GetDeckByCharacter(string character, string gameplay);
        Task<List<Deck>> GetDeckByGuide(int guideId, string gameplay);
        Task<Deck> GetDeckById(int deckId);
        Task<List<Deck>> GetDeckBySkill(string skill, string gameplay);
        Task<List<Deck>> GetDeckUserProfile(Guid userId);
        Task<Deck> GetExampleBreakDownDeck(string archetype, string gameplay);
        /// <summary>
        /// The local pair works per gameplay slug: Set replaces what Get later returns for that
        /// slug.
        /// </summary>
        Task<List<Deck>> GetLocalDeck(string gameplaySlug);
        Task SetLocalDeck(string gameplaySlug, List<Deck> decks);
        Task<List<Deck>> GetStatisticDeckByTournament(int tournamentId);
        Task<List<DeckTournamentsStatistics>> GetTopDeckStatisticResultByTournamentId(int tournamentId);
    }
}
