/*
 * Blazor component that takes a Url from its parent and has navigation injected.
 */
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using System.Web;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace ShareComponent.Shared
{
    public partial class VideoComponent : ComponentBase
    {
        /// <summary>
        /// Set by the parent component's markup attribute.
        /// </summary>
        [Parameter]
        public string Url { get; set; }

        /// <summary>
        /// Filled by dependency injection, not by callers.
        /// </summary>
        [Inject]
        private NavigationManager NavigationManager { get; set; }
    }
}
