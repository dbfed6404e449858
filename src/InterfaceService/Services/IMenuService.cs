/*
 * Contract for a gameplay's hot menu and full menu, as MenuSelectionV2 lists.
 */
using YGOVN2.Shared;
using YGOVN2.Shared.gRPCService;

namespace InterfaceService.Services
{
    public interface IMenuService
    {
        Task<List<MenuSelectionV2>> GetHotMenu(string gameplay);
        Task<List<MenuSelectionV2>> GetMenuByGameplaySlug(string gameplay);
    }
}
