/*
 * Contract for guide topics by gameplay, by archetype and gameplay, or by deck id.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IGuideService
    {
        Task<List<GuideTopic>> GetAttachedGuideTopicByGameplay(string gameplay);
        Task<List<GuideTopic>> GetGuideByArchetypeGameplay(string archetype, string gameplay);
        Task<List<GuideTopic>> GetGuideByDeckId(int deckId);
    }
}
