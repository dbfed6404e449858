/*
 * Implements ITournamentService without adding any members of its own.
 */
namespace InterfaceService.Services
{
    public class TournamentService : ITournamentService
    {
    }
}
