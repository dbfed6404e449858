/*
 * Renders a grid of hot menu entries for one gameplay, each linking under that gameplay's path,
 * and renders nothing when the list is null or empty. On every parameter set it reads the URI to
 * choose English or Vietnamese heading text and registers Persist again. It then either restores
 * the list saved during prerendering, under a key built from the gameplay parameter, or fetches it
 * through GetData. Persist writes to the same key when state is saved, so the key format must
 * match in both places.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;
using YGOVN2.Shared.gRPCService;

namespace ShareComponent.Shared
{
    public class HotMenuGameplay : ComponentBase, IDisposable
    {
        [Inject] private PersistentComponentState ApplicationState { get; set; }
        [Inject] private IMenuService _menuService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// BuildRenderTree tolerates null here and then emits no markup.
        /// </summary>
        public List<MenuSelectionV2> HotMenu = new List<MenuSelectionV2>();
        private PersistingComponentStateSubscription persistingSubscription;
        public bool IsMetaDuelist;

        [Parameter]
        public string gameplay { get; set; }

        public string DisplayTitle => IsMetaDuelist ? "Hot News" : "Tin nóng!";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (HotMenu != null && HotMenu.Any())
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "row");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "col");

                builder.OpenElement(4, "h1");
                builder.AddAttribute(5, "class", "mt-3");
                builder.AddAttribute(6, "style", "font-size: 2.9vh;");
                builder.AddContent(7, DisplayTitle);
                builder.CloseElement();
                builder.AddMarkupContent(8, "\n\n            ");

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "row");

                foreach (var menu in HotMenu.SpanLoop())
                {
                    builder.OpenElement(11, "div");
                    builder.AddAttribute(12, "class", "col-sm-4 col-6 px-2 mb-4");
                    builder.OpenElement(13, "div");
                    builder.AddAttribute(14, "class", "card");
                    builder.AddAttribute(15, "style", "border:none");
                    builder.OpenElement(16, "a");
                    // Links combine the parameter with the entry's URL: gameplay "x" and URL "y"
                    // give "/gameplay/x/y".
                    builder.AddAttribute(17, "href", $"/gameplay/{gameplay}/{menu.URL}");
                    builder.OpenElement(18, "div");
                    builder.AddAttribute(19, "class", "thumbnail shining-img text-center zoom");

                    builder.OpenElement(20, "img");
                    builder.AddAttribute(21, "style", "border-radius: 8px;");
                    builder.AddAttribute(22, "src", menu.Image.GetCDNLink());
                    // The alt text joins Name and VietSub, while the caption below shows VietSub
                    // as the heading and Name as the note.
                    builder.AddAttribute(23, "alt", $"{menu.Name}, {menu.VietSub}");
                    builder.AddAttribute(24, "class", "img-responsive");
                    builder.AddAttribute(25, "loading", "lazy");
                    builder.CloseElement();
                    builder.AddMarkupContent(26, "\n                                    ");

                    builder.OpenElement(27, "div");
                    builder.AddAttribute(28, "class", "caption");
                    builder.AddAttribute(29, "style", "text-align:left;");
                    builder.OpenElement(30, "h4");
                    builder.AddAttribute(31, "class", "menu-game-name");
                    builder.AddAttribute(32, "itemprop", "name");
                    builder.AddContent(33, menu.VietSub);
                    builder.CloseElement();
                    builder.AddMarkupContent(34, "\n                                        ");
                    builder.OpenElement(35, "h6");
                    builder.AddAttribute(36, "class", "menu-game-note");
                    builder.AddContent(37, menu.Name);
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    // The Bootstrap d-sm-none class hides this rule from the small breakpoint up,
                    // so it separates entries only on the narrowest screens.
                    builder.AddMarkupContent(38, "\n                        <hr class=\"d-sm-none\">");
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Clears the list before awaiting, so a render while the request is pending shows no
        /// section rather than entries from the previous gameplay. Exceptions from the service are
        /// not caught here and propagate to OnParametersSetAsync.
        /// </summary>
        public async Task GetData()
        {
            
            HotMenu = new List<MenuSelectionV2>();
            HotMenu = await _menuService.GetHotMenu(gameplay);
            
        }

        private Task Persist()
        {
            // For example, gameplay "x" is stored as "HotMenu-x", which keeps the lists for
            // different gameplay values apart.
            ApplicationState.PersistAsJson($"HotMenu-{gameplay}", HotMenu);

            return Task.CompletedTask;
        }

        protected override async Task OnParametersSetAsync()
        {
            IsMetaDuelist = NavigationManager.Uri.IsMetaDuelist();
            // Releases the previous registration before adding a new one, so repeated parameter
            // sets leave a single Persist callback, and it reads the current gameplay when it
            // runs.
            persistingSubscription.Dispose();
            persistingSubscription = ApplicationState.RegisterOnPersisting(Persist);

            // A restored list is used only when one was saved for this exact gameplay value;
            // otherwise the service is called.
            if (ApplicationState.TryTakeFromJson<List<MenuSelectionV2>>($"HotMenu-{gameplay}", out var restored))
            {
                HotMenu = restored;
            }
            else
            {
                await GetData();
            }
            
            // Requests a render with the restored or fetched list.
            StateHasChanged();
        }

        /// <summary>
        /// Unregisters Persist when the component is removed.
        /// </summary>
        void IDisposable.Dispose()
        {
            persistingSubscription.Dispose();
        }
    }
}
