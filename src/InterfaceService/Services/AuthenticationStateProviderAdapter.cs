/*
 * Reduces the framework's authentication state to a success flag and an email string, for callers
 * that do not deal with claims.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;

namespace InterfaceService.Services
{
    public class AuthenticationStateProviderAdapter : IAuthenticationStateProvider
    {
        private readonly AuthenticationStateProvider _authenticationStateProvider;

        public AuthenticationStateProviderAdapter(AuthenticationStateProvider authenticationStateProvider)
        {
            _authenticationStateProvider = authenticationStateProvider;
        }

        public async Task<(bool isSuccess, string email)> GetAuthenticationStateAsync()
        {
            var state = await _authenticationStateProvider.GetAuthenticationStateAsync();
            var user = state.User;
            // A null user or identity counts as signed out, giving (false, null).
            if (user?.Identity?.IsAuthenticated != true)
            {
                return (false, null);
            }
            // Falls back to the identity name when no email claim exists; when both are missing
            // the result is still (true, null).
            return (true, user.FindFirst(ClaimTypes.Email)?.Value ?? user.Identity.Name);
        }
    }
}
