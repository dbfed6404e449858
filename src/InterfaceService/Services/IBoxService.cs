/*
 * Contract for pack and box models, looked up by archetype and gameplay or by deck id.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IBoxService
    {
        Task<List<DeckPackBoxModel>> GetPackBoxModelByArchetypeGameplay(string archetype, string gameplay);
        Task<List<DeckPackBoxModel>> GetPackBoxModelByDeckId(int deckId);
    }
}
