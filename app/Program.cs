/*
 * Configures the Blazor WebAssembly client by mounting the root components and registering the
 * shared, authorization, SignIn and Radzen services, then runs the host.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Radzen;
using ShareComponent.App;
using SignIn;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

// ApiBaseAddress must be set to an absolute URI, or the Uri constructor throws at startup.
builder.Services.AddShareComponent(new Uri(builder.Configuration["ApiBaseAddress"]));
builder.Services.AddAuthorizationCore();
builder.Services.AddCascadingAuthenticationState();
builder.Services.AddSignInStandIn(builder.Configuration);
builder.Services.AddRadzenComponents();

// All registrations must come before Build, because the built host's service collection can no
// longer change.
await builder.Build().RunAsync();
