/*
 * Sends the browser to the login page, passing the escaped current URL as returnUrl; the true
 * argument forces a full page load instead of in-app routing.
 */
using Microsoft.AspNetCore.Components;
using System;

namespace ShareComponent.Shared
{
    public partial class RedirectToLogin : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; } = default!;
        protected override async System.Threading.Tasks.Task OnInitializedAsync()
        {
            NavigationManager.NavigateTo("Account/Login?returnUrl=" + Uri.EscapeDataString(NavigationManager.Uri), true);
        }
    }
}
