/*
 * Contract for name suggestions matching a filter, for normal and Rush cards.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface ICardSuggestionService
    {
        Task<List<CardSuggestion>> SearchCardSuggestion(string filter);
        Task<List<CardSuggestion>> SearchRushCardSuggestion(string filter);
    }
}
