/*
 * Contract for leaderboards, overloaded on an int amount or a gameplay string.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface ILeaderBoardService
    {
        Task<List<YGOVN2.Shared.LeaderBoard>> GetLeaderBoards(int amount);
        Task<List<YGOVN2.Shared.LeaderBoard>> GetLeaderBoards(string gameplay);
    }
}
