/*
 * Contract returning whether a user is signed in, plus their email.
 */
namespace InterfaceService.Services
{
    public interface IAuthenticationStateProvider
    {
        Task<(bool isSuccess, string email)> GetAuthenticationStateAsync();
    }
}
