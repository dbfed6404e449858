/*
 * Contract for banlist log drop-down entries and one short banlist by id.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IBanlistHistoryService
    {
        Task<List<SelectDropDown>> GetBanlistLogs(string gameplay);
        Task<List<ShortBanlist>> GetShortBanlistById(int id);
    }
}
