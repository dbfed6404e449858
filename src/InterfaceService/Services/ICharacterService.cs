/*
 * Contract for a gameplay's distinct character skills and its no-skill entry, keyed by gameplay
 * id.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface ICharacterService
    {
        Task<List<CharacterSkill>> GetDistinctCharacterSkillByGameplayId(int gameplayId);
        Task<CharacterSkill> GetNoSkillCharacterSkillByGameplayId(int gameplayId);
    }
}
