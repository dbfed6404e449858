/*
 * Contract for the rulings of a card by name, or one ruling by id.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IRullingService
    {
        Task<List<QARulling>> GetRullings(string cardName);
        Task<QARulling> GetSingleRullings(int rullingId);
    }
}
