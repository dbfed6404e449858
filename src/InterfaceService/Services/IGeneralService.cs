/*
 * Contract for reporting a card, or a Rush card, by id.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IGeneralService
    {
        Task SendCardReport(int cardId);
        Task SendRushCardReport(int cardId);
    }
}
