/*
 * Contract for card reads; every normal-card method has a Rush twin taking the same argument.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface ICardService
    {
        Task<CardDetailModel> GetCardDetailsPage(string name);
        Task<List<Card>> GetListCardByDeckId(int deckId);
        Task<List<Card>> GetNumberOfCard(int count);
        Task<List<Card>> GetNumberOfRushCard(int count);
        Task<List<Card>> GetSearchCard(string name);
        Task<List<Card>> GetSearchRushCard(string name);
        /// <summary>
        /// Ids are numeric card ids, while the search and detail methods take names.
        /// </summary>
        Task<Card> GetSingleCardByCardId(int cardId);
        Task<Card> GetSingleRushCardByCardId(int cardId);
    }
}
