/*
 * Contract for looking up a deck archetype by gameplay id and name.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IArchetypeService
    {
        Task<DeckArchetype> GetArchetypeByGameplayIdAndName(int gameplayId, string name);
    }
}
