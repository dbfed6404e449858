/*
 * Contract for card statistics by archetype or by card name, and skill statistics by archetype,
 * each within one gameplay.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IStatisticsService
    {
        Task<List<StatisticsCard>> GetStatisticsCardByArchetypeGameplay(string archetype, string gameplay);
        Task<List<StatisticsCard>> GetStatisticsCardDetail(string cardName, string gameplay);
        Task<List<StatisticsSkill>> GetStatisticsSkillByArchetypeGameplay(string archetype, string gameplay);
    }
}
