/*
 * Contract for gameplay videos by archetype and gameplay, in an all and a plain variant, or by
 * deck id.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IVideoGameplayService
    {
        Task<List<VideoGameplay>> GetAllVideoGameplayByArchetypeGameplay(string archetype, string gameplay);
        Task<List<VideoGameplay>> GetVideoGameplayByArchetypeGameplay(string archetype, string gameplay);
        Task<List<VideoGameplay>> GetVideoGameplayByDeckId(int deckId);
    }
}
