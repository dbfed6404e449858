// Stand-in for the site's sign-in service (its identity pages, not rebuilt here): reports the user named in the
// app's settings (SignIn:Email, SignIn:Roles comma-separated), anonymous when the email is empty.
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;

namespace SignIn
{
    public class SignInAuthenticationStateProvider : AuthenticationStateProvider
    {
        private ClaimsPrincipal _user;

        public SignInAuthenticationStateProvider(string email, IEnumerable<string> roles)
        {
            _user = CreateUser(email, roles);
        }

        public override Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            return Task.FromResult(new AuthenticationState(_user));
        }

        public void SignOut()
        {
            _user = new ClaimsPrincipal(new ClaimsIdentity());
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }

        private static ClaimsPrincipal CreateUser(string email, IEnumerable<string> roles)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return new ClaimsPrincipal(new ClaimsIdentity());
            }

            var claims = new List<Claim>
            {
                new Claim(ClaimTypes.Name, email),
                new Claim(ClaimTypes.Email, email)
            };
            claims.AddRange(roles.Select(role => new Claim(ClaimTypes.Role, role)));

            return new ClaimsPrincipal(new ClaimsIdentity(claims, "SignInStandIn"));
        }
    }
}
