/*
 * Declares no members, so implementing it requires no code.
 */
namespace InterfaceService.Services
{
    public interface ITournamentService
    {
    }
}
