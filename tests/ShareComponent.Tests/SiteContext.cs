using Bunit.TestDoubles;
using InterfaceService.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Radzen;
using SignIn;

namespace ShareComponent.Tests
{
    // The API stand-in hosted in-process, on its seed data.
    public class ApiFactory : WebApplicationFactory<Program>
    {
    }

    // Joins the parts as the app does: the library's registration over the API stand-in, the sign-in stand-in
    // with the given user, Radzen's services; JS interop is loose.
    public abstract class SiteContext : BunitContext, IClassFixture<ApiFactory>
    {
        // How long a test waits for the API's answers to be rendered.
        protected static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

        protected readonly ApiFactory Api;
        protected readonly BunitPersistentComponentState State;

        protected SiteContext(ApiFactory api, string email = null, string roles = null)
        {
            Api = api;
            Services.AddShareComponent(api.Server.BaseAddress);
            // Registered after the library, so this client, which reaches the in-process server
            // without a network, is the one resolved.
            Services.AddScoped(_ => api.CreateClient());
            var settings = new Dictionary<string, string> { ["SignIn:Email"] = email, ["SignIn:Roles"] = roles };
            // A null email leaves no one signed in.
            Services.AddSignInStandIn(new ConfigurationBuilder().AddInMemoryCollection(settings).Build());
            Services.AddAuthorizationCore();
            // AuthorizeView needs the framework's authorization service in place of bUnit's placeholder.
            Services.AddTransient<IAuthorizationService, DefaultAuthorizationService>();
            Services.AddCascadingAuthenticationState();
            Services.AddRadzenComponents();
            State = this.AddBunitPersistentComponentState();
            // Unplanned JS calls answer with defaults instead of throwing and are still recorded
            // for checks.
            JSInterop.Mode = JSRuntimeMode.Loose;
        }

        protected void UseEnglish()
        {
            Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo("/?YGO_LANGUAGE=true");
        }
    }
}
