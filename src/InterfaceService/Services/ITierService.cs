/*
 * Contract for the tier change log of one gameplay.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface ITierService
    {
        Task<List<YGOVN2.Shared.TierlistHistory>> GetTierChangeLog(string gameplay);
    }
}
