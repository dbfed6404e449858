// Stand-in for the sign-in service's log-out (the site's identity pages, not rebuilt here): makes the user anonymous.
using LogOutService.Services;

namespace SignIn
{
    public class SignInLogOutService : ILogOutService
    {
        private readonly SignInAuthenticationStateProvider _authenticationStateProvider;

        public SignInLogOutService(SignInAuthenticationStateProvider authenticationStateProvider)
        {
            _authenticationStateProvider = authenticationStateProvider;
        }

        public Task LogOutAsync()
        {
            _authenticationStateProvider.SignOut();
            return Task.CompletedTask;
        }
    }
}
