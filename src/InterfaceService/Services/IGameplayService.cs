/*
 * Contract for listing shown gameplay formats and fetching one by its slug.
 */
using YGOVN2.Shared;
using YGOVN2.Shared.gRPCService;

namespace InterfaceService.Services
{
    public interface IGameplayService
    {
        Task<List<GameplayTypeV2>> GetShowGamePlay();
        Task<GameplayTypeV2> GetSingleGameplay(string slug);
    }
}
