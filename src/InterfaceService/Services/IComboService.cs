/*
 * Contract for reading combos by archetype, deck or id, and for saving one.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IComboService
    {
        Task<YGOVN2.Shared.Combo> GetBreakDownComboByArchetypeGameplay(string archetype, string gameplay);
        Task<List<YGOVN2.Shared.Combo>> GetComboByArchetypeGameplay(string archetype, string gameplay);
        Task<List<YGOVN2.Shared.Combo>> GetComboByDeckId(int deckId);
        Task<YGOVN2.Shared.Combo> GetComboById(int comboId);
        /// <summary>
        /// Returns the combo the server sends back after saving it.
        /// </summary>
        Task<YGOVN2.Shared.Combo> SaveCombo(YGOVN2.Shared.Combo combo);
    }
}
