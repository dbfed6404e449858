/*
 * Contract for a single asynchronous sign-out operation.
 */
namespace LogOutService.Services
{
    public interface ILogOutService
    {
        Task LogOutAsync();
    }
}
