// Stand-in for the sign-in service's registration (the site's identity pages, not rebuilt here): the user comes
// from the settings SignIn:Email and SignIn:Roles (comma-separated).
using LogOutService.Services;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace SignIn
{
    public static class SignInRegistration
    {
        public static IServiceCollection AddSignInStandIn(this IServiceCollection services, IConfiguration configuration)
        {
            var email = configuration["SignIn:Email"];
            var roles = (configuration["SignIn:Roles"] ?? string.Empty)
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

            services.AddScoped(_ => new SignInAuthenticationStateProvider(email, roles));
            services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<SignInAuthenticationStateProvider>());
            services.AddScoped<ILogOutService, SignInLogOutService>();
            return services;
        }
    }
}
